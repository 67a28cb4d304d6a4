/*
 * AttrEnum, where None and AttrObject share 0 and compare equal, plus JSON value kinds.
 */
namespace JSON
{
    enum AttrEnum
    {
        None = 0,
        AttrObject = 0,
        AttrItem = 1,
        AttrArray = 2
    }
    public enum JSONValueType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }
}
