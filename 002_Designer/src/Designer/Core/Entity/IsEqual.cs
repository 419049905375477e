/*
 * Declares one boolean check of this instance against any object, without implementing it.
 */
namespace Designer.Core.Entity
{
    interface IsEqual
    {
        bool IsEqual(object obj);
    }
}
