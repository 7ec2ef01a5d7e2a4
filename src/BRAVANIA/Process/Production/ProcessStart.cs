using BRAVANIA.Process.Models;

namespace BRAVANIA.Process.Production;

/// <summary>制程启动信息。</summary>
public sealed record ProcessStart(ProcessBinding Binding);
