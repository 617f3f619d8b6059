/*
 * Wraps a string-to-string dictionary given at construction, plus a locale string that starts
 * empty until a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace GardeVio.Lang
{

    public class baseLang
    {
        #region Public variables


        /// <summary>
        /// Temporal package storage
        /// </summary>
        public Dictionary<string, string> pack;

        public string locale = String.Empty;

        #endregion
        public baseLang(Dictionary<string, string> p)
        {
            // Keeps the caller's dictionary reference without copying, so changes made through
            // either reference are seen by both; null is stored unchecked.
            pack = p;
        }
    }
}
