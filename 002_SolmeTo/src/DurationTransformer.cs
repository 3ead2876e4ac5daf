/*
 * Turns a duration value into display text for markup by appending the unit, so 95 becomes "95
 * Mins"; the value is neither converted nor rounded.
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
    internal class DurationTransformer : ITransformer
    {
        [MarkupVisible]
        internal DurationTransformer()
        {
        }

        #region ITransformer Members

        public object Transform(object value)
        {
            return String.Format("{0} Mins", value);
        }

        #endregion
    }


}
