// Stand-in for Office's shared library (Microsoft.Office.Core): command bars and document
// properties, with only the members that the add-in and the example call. Not Office itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }
    public enum MsoButtonStyle { msoButtonCaption = 2 }
    public enum MsoZOrderCmd { msoBringToFront = 0, msoSendToBack = 1, msoBringForward = 2, msoSendBackward = 3, msoBringInFrontOfText = 4, msoSendBehindText = 5 }
    public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeDate = 3, msoPropertyTypeString = 4, msoPropertyTypeFloat = 5 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars
    {
        private readonly CommandBar activeMenuBar = new CommandBar();

        public CommandBar ActiveMenuBar { get { return activeMenuBar; } }

        /// <summary>The stand-in has no built-in controls, such as Outlook's signature menu.</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible)
        {
            return activeMenuBar.FindControl(Type, Id, Tag, Visible, true);
        }
    }

    public class CommandBar
    {
        private readonly CommandBarControls controls;

        public CommandBar() { controls = new CommandBarControls(this); }

        public CommandBarControls Controls { get { return controls; } }

        /// <summary>Finds a control by its type and tag, searching popups when Recursive.</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            foreach (CommandBarControl control in controls)
            {
                // Id and Visible are ignored in this stub, whereas Office also matches a control
                // by its Id.
                if ((Type == null || Type == System.Type.Missing || (MsoControlType)Type == control.Type)
                    && (Tag == null || Tag == System.Type.Missing || Equals(Tag, control.Tag)))
                    return control;
                CommandBarPopup popup = control as CommandBarPopup;
                if (popup != null && Recursive is bool && (bool)Recursive)
                {
                    CommandBarControl found = popup.CommandBar.FindControl(Type, Id, Tag, Visible, Recursive);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> items = new List<CommandBarControl>();
        private readonly CommandBar owner;

        internal CommandBarControls(CommandBar owner) { this.owner = owner; }

        /// <summary>Adds a popup or a button at the end.</summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl control;
            // Only a popup type gives a popup here, and every other type becomes a button; Id,
            // Parameter, Before and Temporary are ignored, while Office creates the requested
            // control type and inserts it before the Before position.
            if (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup)
                control = new CommandBarPopup();
            else
                control = new CommandBarButton();
            control.Parent = this;
            items.Add(control);
            return control;
        }

        internal void Remove(CommandBarControl control) { items.Remove(control); }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public abstract class CommandBarControl
    {
        internal CommandBarControls Parent;
        public string Caption { get; set; }
        public string Tag { get; set; }
        public abstract MsoControlType Type { get; }

        public void Delete(object Temporary)
        {
            if (Parent != null)
                Parent.Remove(this);
            Parent = null;
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        private readonly CommandBar commandBar = new CommandBar();
        public override MsoControlType Type { get { return MsoControlType.msoControlPopup; } }
        public CommandBar CommandBar { get { return commandBar; } }
        public CommandBarControls Controls { get { return commandBar.Controls; } }
    }

    public class CommandBarButton : CommandBarControl
    {
        public override MsoControlType Type { get { return MsoControlType.msoControlButton; } }
        public MsoButtonStyle Style { get; set; }
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>Runs the button as a click would.</summary>
        public void Execute()
        {
            bool cancel = false;
            if (Click != null)
                Click(this, ref cancel);
        }
    }

    public class DocumentProperty
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> items = new List<DocumentProperty>();

        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource = null)
        {
            // LinkToContent, Type and LinkSource are ignored in this stub; Office stores the value
            // as the given property type.
            DocumentProperty property = new DocumentProperty { Name = Name, Value = Value };
            items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
