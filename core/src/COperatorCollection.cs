/*
 * A list of operators with linear lookup by ID, where the first match wins if IDs repeat.
 */
using System;
using System.Collections.Generic;

namespace core
{
    [CLSCompliant(false)]
    public class COperatorCollection : List<COperator>
    {
        public bool Contains(int id)
        {
            foreach (COperator op in this)
            {
                if (op.ID == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Throws ArgumentException when no operator has this ID, so call Contains first if it may
        /// be missing.
        /// </summary>
        public COperator ItemByID(int id)
        {
            foreach (COperator op in this)
            {
                if (op.ID == id)
                {
                    return op;
                }
            }
            throw new ArgumentException("operator se zadanym id neni v kolekci");
        }
    }
}
