// Stand-in for the media center host API (Microsoft.MediaCenter.UI): the model types that the
// add-in's pages, commands and transformers are built from. Only the members the add-in calls.
using System;
using System.Collections;

namespace Microsoft.MediaCenter.UI
{
    /// <summary>Marks what the page markup (and so the text renderer) may show.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class MarkupVisibleAttribute : Attribute
    {
    }

    public delegate void PropertyChangedEventHandler(IPropertyObject sender, string property);

    public interface IPropertyObject
    {
        event PropertyChangedEventHandler PropertyChanged;
    }

    public interface IModelItemOwner
    {
    }

    public interface IModelItem : IPropertyObject
    {
        string Description { get; set; }
    }

    public interface ICommand : IModelItem
    {
        void Invoke();
    }

    public interface ITransformer
    {
        object Transform(object value);
    }

    public class ModelItem : IModelItem, IModelItemOwner
    {
        private string m_description;

        public ModelItem()
        {
        }

        public ModelItem(IModelItemOwner owner, string description)
        {
            m_description = description;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Description
        {
            get { return m_description; }
            set { m_description = value; FirePropertyChanged("Description"); }
        }

        protected void FirePropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, property);
        }
    }

    public class Command : ModelItem, ICommand
    {
        public Command(IModelItemOwner owner, string description, EventHandler invokedHandler) : base(owner, description)
        {
            Invoked += invokedHandler;
        }

        public event EventHandler Invoked;

        public void Invoke()
        {
            Invoked?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A list that markup shows as a numbered list.</summary>
    public class ArrayListDataSet : ArrayList
    {
        public ArrayListDataSet()
        {
        }

        public ArrayListDataSet(IModelItemOwner owner)
        {
        }
    }

    /// <summary>One chosen option out of a list.</summary>
    public class Choice : ModelItem
    {
        private IList m_options = new ArrayList();
        private int m_chosen;

        public Choice(IModelItemOwner owner, string description, IList options) : base(owner, description)
        {
            m_options = options;
        }

        public IList Options
        {
            get { return m_options; }
            set { m_options = value; m_chosen = 0; FirePropertyChanged("Options"); }
        }

        public int ChosenIndex
        {
            get { return m_chosen; }
            set
            {
                if (value < 0 || value >= m_options.Count)
                    throw new ArgumentOutOfRangeException("value");
                if (value == m_chosen)
                    return;
                m_chosen = value;
                FirePropertyChanged("ChosenIndex");
                FirePropertyChanged("Chosen");
            }
        }
    }

    /// <summary>Text the user types.</summary>
    public class EditableText : ModelItem
    {
        private string m_value = "";

        public EditableText(IModelItemOwner owner, string description) : base(owner, description)
        {
        }

        public string Value
        {
            get { return m_value; }
            set
            {
                if (m_value == value)
                    return;
                m_value = value;
                FirePropertyChanged("Value");
            }
        }
    }

    /// <summary>An image that markup shows; the text renderer shows its source.</summary>
    public class Image
    {
        public Image(string source)
        {
            Source = source;
        }

        public string Source { get; }

        public override string ToString()
        {
            return "image " + Source;
        }
    }
}

namespace Microsoft.MediaCenter.Extensibility
{
    using Microsoft.MediaCenter.UI;

    /// <summary>A gallery: the pivots to choose from (Options) and the content of the chosen one.</summary>
    public class GalleryPivot : Choice
    {
        private ArrayListDataSet m_content = new ArrayListDataSet();

        public GalleryPivot(IModelItemOwner owner, string description, IList pivots) : base(owner, description, pivots)
        {
        }

        public ArrayListDataSet Content
        {
            get { return m_content; }
            set { m_content = value; FirePropertyChanged("Content"); }
        }
    }
}
