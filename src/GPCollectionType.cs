/// <summary>
/// Collection kinds: public is 0 and social is 1.
/// </summary>
public enum GPCollectionType
{
    COLLECTION_PUBLIC = 0,
    COLLECTION_SOCIAL = 1
};
