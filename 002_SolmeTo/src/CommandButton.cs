using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;

namespace SolmeTo
{

/// <summary>
/// A command button visible to markup, carrying extra text and an optional item.
/// </summary>
[MarkupVisible]
public class CommandButton : Command, ICommandButton
{
    private Hashtable ImageSet_Backing = new Hashtable();
    private bool Focus_Backing;
    private string MoreText_Backing;
    private object Item_Backing;

    /// <summary>
    ///  Construct a blank command button.
    /// </summary>
    /// <param name="owner">    caller to register with. </param>
    /// <param name="description">button name. </param>
    /// <param name="invokedHandler">code to invoke when pressed.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal CommandButton(IModelItemOwner owner,string description,EventHandler invokedHandler) : base(owner, description, invokedHandler)
    {     
    }

    /// <summary>
    ///  Construct a blank command button.
    /// </summary>
    /// <param name="owner">    caller to register with. </param>
    /// <param name="description">button name. </param>
    /// <param name="moretext">extra text shown with the button. </param>
    /// <param name="invokedHandler">code to invoke when pressed.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal CommandButton(IModelItemOwner owner,string description,string moretext,EventHandler invokedHandler) : base(owner, description, invokedHandler)
    {
        MoreText_Backing = moretext;

    }
    /// <summary>
    ///  Construct a blank command button.
    /// </summary>
    /// <param name="owner">    caller to register with. </param>
    /// <param name="description">button name. </param>
    /// <param name="item">item attached to the button. </param>
    /// <param name="invokedHandler">code to invoke when pressed.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal CommandButton(IModelItemOwner owner,string description,object item,EventHandler invokedHandler) : base(owner, description, invokedHandler)
    {
        Item_Backing = item;

    }

    /// <summary>
    ///  Construct a blank command button.
    /// </summary>
    /// <param name="owner">    caller to register with. </param>
    /// <param name="description">button name. </param>
    /// <param name="moretext">extra text shown with the button. </param>
    /// <param name="item">item attached to the button. </param>
    /// <param name="invokedHandler">code to invoke when pressed.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal CommandButton(IModelItemOwner owner,string description,string moretext,object item,EventHandler invokedHandler) : base(owner, description, invokedHandler)
    {
        MoreText_Backing = moretext;
        Item_Backing = item;

    }

    /// <summary>
    /// Images for the button.
    /// </summary>
    [MarkupVisible]
    public Hashtable ImageSet => ImageSet_Backing;

    /// <summary>
    /// Whether the button has focus.
    /// </summary>
    [MarkupVisible]
    public bool Focus
    {
        // Markup can bind to these accessors, so the property signatures must stay as they are.
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return Focus_Backing;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
            if (Focus_Backing == value)
                return;
            Focus_Backing = value;
            FirePropertyChanged("Focus");
        }        
    }
    
    /// <summary>
    /// A string to be displayed with the command button.
    /// </summary>
    [MarkupVisible]
    public string MoreText
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            // Markup always receives a string, never null, so bindings need no null check.
            return MoreText_Backing ?? "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
            MoreText_Backing = value;
        }        
    }
    
    /// <summary>
    /// The item attached to the command button.
    /// </summary>
    [MarkupVisible]
    public Object Item
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return Item_Backing;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
            Item_Backing = value;
        }        
    }

}
} // End namespace SolmeTo
