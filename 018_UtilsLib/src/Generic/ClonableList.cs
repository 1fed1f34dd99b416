/*
 * Clone builds a new list in the same order: each element implementing ICloneable is replaced by
 * its own Clone result, while other elements, including nulls, are added as the same reference.
 */
using System.Collections.Generic;

namespace UtilsLib.Generic
{
    [System.Serializable]
    public class ClonableList<T> : List<T>, System.ICloneable
    {
        public object Clone()
        {
            ClonableList<T> res = new ClonableList<T>(); 
            foreach (T element in this)
            {
                T item;  
                System.ICloneable iclone = element as System.ICloneable;
                if (iclone != null)
                {
                    item = (T)iclone.Clone();
                }
                else
                {
                    item = element;
                }
                res.Add(item);
            }
            return res;
        }
    }   //  class  
}   //  namespace  
