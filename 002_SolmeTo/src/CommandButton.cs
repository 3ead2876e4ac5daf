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
    /// <summary>
    /// ImageSet_Backing, Focus_Backing, MoreText_Backing and Item_Backing are never read or written
    /// here; every property below returns a constant instead.
    /// </summary>
    private Hashtable ImageSet_Backing;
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

    }

    /// <summary>
    /// Images for the button.
    /// </summary>
    [MarkupVisible]
    public Hashtable ImageSet => null;

    /// <summary>
    /// Whether the button has focus.
    /// </summary>
    [MarkupVisible]
    public bool Focus
    {
        // Markup can bind to these accessors, so the property signatures must stay as they are
        // even though the bodies do nothing.
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            // Always reports focus, whatever was last assigned, because the setter discards its
            // value.
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {

        }        
    }
    
    /// <summary>
    /// A string to be displayed with the command button.
    /// </summary>
    [MarkupVisible]
    public string MoreText
    {
        // The getter and setter here keep no state between calls.
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            // Markup always receives an empty string, never null, so bindings need no null check.
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {

        }        
    }
    
    /// <summary>
    /// The item attached to the command button.
    /// </summary>
    [MarkupVisible]
    public Object Item
    {
        // Any item passed to a constructor or assigned here is dropped.
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            // Always null, so markup reading Item must handle a missing item.
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {

        }        
    }

}
} // End namespace SolmeTo
