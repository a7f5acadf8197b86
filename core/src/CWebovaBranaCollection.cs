/*
 * A list of gateways with linear lookup by ID, where the first match wins if IDs repeat.
 */
using System;
using System.Collections.Generic;

namespace core
{
    [CLSCompliant(false)]
    public class CWebovaBranaCollection : List<CWebovaBrana>
    {
        public bool Contains(int id)
        {
            foreach (CWebovaBrana brana in this)
            {
                if (brana.ID == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Throws ArgumentException when no gateway has this ID, so call Contains first if it may
        /// be missing.
        /// </summary>
        public CWebovaBrana ItemByID(int id)
        {
            foreach (CWebovaBrana brana in this)
            {
                if (brana.ID == id)
                {
                    return brana;
                }
            }
            throw new ArgumentException("brana se zadanym id neni v kolekci");
        }
    }
}
