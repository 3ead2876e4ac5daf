/*
 * Markup transformer that turns a string into a visibility flag: null or empty gives false, and
 * any other text gives true. The value is cast to string, so a value of another type throws.
 */
#region Using directives

using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Xml.Serialization;


using ehiProxy;
using Microsoft.Win32;


#endregion

namespace SolmeTo
{
    [MarkupVisible]
    internal class MovieDetailsTransformer : ITransformer
    {
        [MarkupVisible]
        internal MovieDetailsTransformer()
        {
        }

        #region ITransformer Members

        public object Transform(object value)
        {
            if (String.IsNullOrEmpty((string) value))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

    }

}
