/*
 * Value-typed resource reference, compared and hashed by its kind and ID together.
 */
namespace BRAVANIA.Core.Resources;

/// <summary>强类型资源引用（种类 + ID）；按值相等，可作字典键。</summary>
public readonly record struct ResourceRef(ResourceKind Kind, Guid Id)
{
    /// <summary>没有 ID 即为空引用。</summary>
    public bool IsEmpty => Id == Guid.Empty;

    /// <summary>
    /// Prints the kind name, a colon, then the ID in hyphenated D format.
    /// </summary>
    public override string ToString() => $"{Kind}:{Id:D}";
}
