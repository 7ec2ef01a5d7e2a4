/*
 * Declares the logging contract, whose only member takes an informational message.
 */
namespace BRAVANIA.Core.Abstractions;

/// <summary>日志服务接口。</summary>
public interface ILogService
{
    void Info(string message);
}
