namespace BRAVANIA.Flow.Abstractions
{
    /// <summary>
    /// Controls only how the node is drawn on the canvas.
    /// </summary>
    public enum FlowNodeShape
    {
        // 1. 普通矩形
        Standard = 0,

        // 2. 端点类（图钉型：开始 / 结束 / 总跳转 / 总停止）
        Terminal = 1,

        // 3. 分支类（菱形）
        Decision = 2,

        // 4. 子流程（强制顶部两条竖线）
        SubFlow = 3,

        // 5. 批注 / 全局备注（类卡纸片型）
        Comment = 4,

        // 6. 并行 Fork（矩形 +「⑂」角标）
        Parallel = 5
    }

    /// <summary>
    /// Whether the node requires a safety check, supports one optionally, or has none.
    /// </summary>
    public enum FlowNodeSafetyPolicy
    {
        None = 0,

        Optional = 1,

        Required = 2
    }
}
