/*
 * Declares a host-supplied check of whether a referenced resource exists.
 */
namespace BRAVANIA.Core.Resources;

/// <summary>资源目录：由宿主提供，回答资源是否存在。</summary>
public interface IResourceCatalog
{
    bool Exists(in ResourceRef resource);
}
