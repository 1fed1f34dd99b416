/*
 * Holds a value in a class so every holder shares one mutable copy; converts implicitly back to
 * the value.
 */
using System;

namespace ViewersLib.Generic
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
    }
}
