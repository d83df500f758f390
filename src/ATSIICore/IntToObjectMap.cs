using System;
using System.Collections;

namespace ATSIICore
{
    ///<summary>
    ///  This class is a sorted list taht is easy to use for an int to object mapping.
    ///</summary>
    [Serializable]
    public class IntToObjectMap : SortedList
    {
        /// <summary>
        ///  Constructor for IntToObjectMap
        ///</summary>
        public IntToObjectMap() : base()
        {
        }

        public void Insert(int iKey, Object oValue)
        {
            if (!this.ContainsKey(iKey))
            {
                // Inserting an existing key is silently ignored; use Update to replace.
                base.Add(iKey, oValue); //Call base to disable editing functions
            }
        }

        public void Update(int iKey, Object oValue)
        {
            // Update adds the key if it is absent.
            this[iKey] = oValue;
        }

        public Object Find(int iKey)
        {
            if (this.ContainsKey(iKey))
            {
                return this[iKey];
            }
            else
            {
                // Missing keys give null, which cannot be told apart from a stored null value.
                return null;
            }
        }
    }
}
