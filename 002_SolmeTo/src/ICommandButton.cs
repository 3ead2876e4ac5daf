using System.Collections;
using Microsoft.MediaCenter.UI;

namespace SolmeTo
{
    /// <summary>
    /// A focusable menu button that carries an item, extra text and a set of images.
    /// </summary>
    public interface ICommandButton : IPropertyObject, IModelItemOwner, ICommand, IModelItem
    {
        bool Focus { get; set; }

        string MoreText { get; set; }

        object Item { get; set; }

        Hashtable ImageSet { get; }
    }
}
