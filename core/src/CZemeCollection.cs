/*
 * A list of countries with linear, case-sensitive lookup by code, where the first match wins.
 */
using System;
using System.Collections.Generic;

namespace core
{
    public class CZemeCollection : List<CZeme>
    {
        public bool Contains(string kod)
        {
            foreach (CZeme zeme in this)
            {
                if (zeme.Kod == kod)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Throws ArgumentException when the code is absent, so check with Contains when it may be
        /// missing.
        /// </summary>
        public CZeme ZemePodleKodu(string kod)
        {
            foreach (CZeme zeme in this)
            {
                if (zeme.Kod == kod)
                {
                    return zeme;
                }
            }
            throw new ArgumentException("Země se zadaným kódem není v kolekci");
        }
    }
}
