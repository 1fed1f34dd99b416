/*
 * Holds one value in a public field of a class, so every holder of the same ObjectRef sees
 * updates; converting null throws.
 */
namespace UtilsLib.Generic
{
    public class ObjectRef<ValueType>
    {
        public ValueType Value;

        public ObjectRef(ValueType value)
        {
            Value = value;
        }

        public static implicit operator ValueType(ObjectRef<ValueType> objRef)
        {
            return objRef.Value;
        }
    }   //  class ObjectRef  
}   //  namespace UtilsLib.Generic
