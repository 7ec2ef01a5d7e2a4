/*
 * Immutable context for starting an alarm-handling flow run. It carries the incident, alarm
 * occurrence, project, flow and run identifiers, the command source and the input map. The
 * constructor turns null text and a null input map into empty values, so readers never get null
 * from these properties.
 */
using System;
using System.Collections.Generic;
using BRAVANIA.Equipment.Operation;

namespace BRAVANIA.Flow.Models;

/// <summary>
/// 报警处理流程启动上下文。
/// </summary>
public sealed class AlarmHandlingStartContext
{
    public AlarmHandlingStartContext(
        Guid incidentId,
        Guid alarmOccurrenceId,
        string alarmId,
        Guid projectId,
        string projectVersion,
        Guid flowId,
        Guid flowRunId,
        CommandSource commandSource,
        IReadOnlyDictionary<string, string>? inputs)
    {
        IncidentId = incidentId;
        AlarmOccurrenceId = alarmOccurrenceId;
        // A null alarm id or project version becomes an empty string, so consumers can compare or
        // log these without null checks.
        AlarmId = alarmId ?? string.Empty;
        ProjectId = projectId;
        ProjectVersion = projectVersion ?? string.Empty;
        FlowId = flowId;
        FlowRunId = flowRunId;
        CommandSource = commandSource;
        // A null input map becomes a new empty dictionary; a non-null map is kept by reference
        // rather than copied.
        Inputs = inputs ?? new Dictionary<string, string>();
    }

    public Guid IncidentId { get; }
    public Guid AlarmOccurrenceId { get; }
    public string AlarmId { get; }
    public Guid ProjectId { get; }
    public string ProjectVersion { get; }
    public Guid FlowId { get; }
    public Guid FlowRunId { get; }
    public CommandSource CommandSource { get; }
    public IReadOnlyDictionary<string, string> Inputs { get; }
}
