/*
 * Defines the fixed node categories and property-panel families used to sort node metadata.
 * FlowNodeGroup values are numbered explicitly, so reordering the members does not change their
 * numbers. NodeDescriptor stores a FlowNodeGroup and converts its Group text through
 * FlowNodeGroupInfo.
 */
namespace BRAVANIA.Flow.Abstractions
{
    /// <summary>流程节点分类；CodeName 决定设计器左侧分类树与程序集「更多」中的分组依据。</summary>
    public enum FlowNodeGroup
    {
        /// <summary>
        /// The group a NodeDescriptor falls back to when no group is set.
        /// </summary>
        General = 0,
        Control = 1,
        Motion = 2,
        Hardware = 3,
        Comm = 4,
        Variable = 5,
        Data = 6,
        Event = 7,
        Hmi = 8,
        Script = 9,
        EquipmentAction = 10,
        EquipmentAtom = 11,
        Robot = 12,
        VisionCapture = 13,
        VisionRecognize = 14,
        VisionDisplay = 15,
        VisionMeasure = 16,
        VisionGeometry = 17,
        VisionCalib = 18,
        VisionAlign = 19,
        ImageProcess = 20,
        ProcessChamber = 21,
        LoadPort = 23,
        Aligner = 24,
        WaferStation = 25,
        WaferRobot = 26,
        MaterialTrack = 27,
        OnlineInteraction = 28,
        Demo = 29
    }

    /// <summary>节点属性面板族；设计器按该族绑定左侧竖排 Tab。</summary>
    public enum FlowNodePropertyPanel
    {
        Default = 0,
        Control = 1,
        Motion = 2,
        Hardware = 3,
        Comm = 4,
        Data = 5,
        Vision = 6,
        Robot = 7
    }
}
