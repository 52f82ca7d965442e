/*
 * Wraps single Windows Forms operations (property setters, event subscriptions, layout suspend and
 * resume, resource lookup and named color values) as static methods on ConnectorForm that take
 * their target, and most reference-type values, as plain object. Each method casts the target to
 * the control type whose member it uses and does one member access, so the caller decides which
 * control gets which setting. A target of the wrong type fails with InvalidCastException, and a
 * null target with NullReferenceException. Every method is marked NoInlining, so each stays a
 * separate call. Layout helpers work in pairs: each suspend call needs a matching resume call
 * before the deferred layout runs.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace belveVia
{
    internal partial class ConnectorForm : Form
    {
        /// <summary>
        /// Can call the protected Dispose(bool) only because it is declared inside ConnectorForm;
        /// true also releases managed resources, such as child controls, not just unmanaged
        /// handles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object target, bool value)
        {
            ((ConnectorForm)target).Dispose(value);
        }

        /// <summary>
        /// SuspendLayout raises the control's suspend count, and layout stays deferred until a
        /// resume call brings it back to zero; this method has the same body as
        /// SuspendLayoutForControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object target)
        {
            ((Control)target).SuspendLayout();
        }

        /// <summary>
        /// Same as SuspendControlLayout, and counts toward the same per-control suspend count, so
        /// it needs its own matching resume.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendLayoutForControl(object target)
        {
            ((Control)target).SuspendLayout();
        }

        /// <summary>
        /// Sets the size of the tab headers, not of the TabControl; the control's own size is set
        /// through SetControlSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabItemSize(object target, Size value)
        {
            ((TabControl)target).ItemSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object target, Point value)
        {
            ((Control)target).Location = value;
        }

        /// <summary>
        /// Multiline lets the tab headers wrap into more than one row instead of showing scroll
        /// arrows when they don't fit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabMultiline(object target, bool value)
        {
            ((TabControl)target).Multiline = value;
        }

        /// <summary>
        /// Has the same body as SetControlIdentifier; a null value clears the name, because the
        /// string cast lets null through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object target, object value)
        {
            ((Control)target).Name = (string)value;
        }

        /// <summary>
        /// Takes a Point, not a Padding, because TabControl declares its own Point Padding for the
        /// space around each tab's text; the cast to TabControl binds that member, while
        /// SetControlPadding on the same object would set the Padding inherited from Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPadding(object target, Point value)
        {
            ((TabControl)target).Padding = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedTabIndex(object target, int value)
        {
            ((TabControl)target).SelectedIndex = value;
        }

        /// <summary>
        /// Sets the outer bounds of any control; for a form the area inside the border is set by
        /// SetFormClientSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object target, Size value)
        {
            ((Control)target).Size = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object target, int value)
        {
            ((Control)target).TabIndex = value;
        }

        /// <summary>
        /// The cast to TabPage binds the Location that TabPage itself declares, which hides
        /// Control.Location; the TabControl normally places its pages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageLocation(object target, Point value)
        {
            ((TabPage)target).Location = value;
        }

        /// <summary>
        /// Sets the Padding declared on Control; for a TabControl target this is the inherited
        /// Padding and not the Point-typed tab padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlPadding(object target, Padding value)
        {
            ((Control)target).Padding = value;
        }

        /// <summary>
        /// Like SetTabPageLocation, binds TabPage's own TabIndex declaration rather than the one on
        /// Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageIndex(object target, int value)
        {
            ((TabPage)target).TabIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageVisualStyleBackColor(object target, bool value)
        {
            ((TabPage)target).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransparentColor()
        {
            // Color is a struct, so the caller gets its own value; a control that doesn't support
            // a transparent back color throws ArgumentException when this value is assigned to its
            // BackColor.
            return Color.Transparent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlBackColor(object target, Color value)
        {
            ((Control)target).BackColor = value;
        }

        /// <summary>
        /// The value must be a Font or null; assigning null clears the control's own font, so it
        /// again uses its parent's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object target, object value)
        {
            ((Control)target).Font = (Font)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetForestGreenColor()
        {
            return Color.ForestGreen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlForeColor(object target, Color value)
        {
            ((Control)target).ForeColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlMargin(object target, Padding value)
        {
            ((Control)target).Margin = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object target, object value)
        {
            // Looks the name up in the manager's resources for the current UI culture; GetString
            // returns null when no resource has that name, and the result comes back as object for
            // the caller to cast.
            return ((ResourceManager)target).GetString((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAutoSize(object target, bool value)
        {
            ((Control)target).AutoSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// FormattingEnabled lets a ListBox or ComboBox apply Format and FormatString when it shows
        /// its items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListFormattingEnabled(object target, bool value)
        {
            ((ListControl)target).FormattingEnabled = value;
        }

        /// <summary>
        /// The value must be an EventHandler; each call adds one more subscription, so repeated
        /// calls make the handler run more than once per change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddComboSelectedIndexChanged(object target, object value)
        {
            ((ComboBox)target).SelectedIndexChanged += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlEnterHandler(object target, object value)
        {
            ((Control)target).Enter += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlTextChangedHandler(object target, object value)
        {
            ((Control)target).TextChanged += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonVisualStyleBackColor(object target, bool value)
        {
            ((ButtonBase)target).UseVisualStyleBackColor = value;
        }

        /// <summary>
        /// Subscribes on Control, so it works for buttons, labels or any other control given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClickHandler(object target, object value)
        {
            ((Control)target).Click += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetRoyalBlueColor()
        {
            return Color.RoyalBlue;
        }

        /// <summary>
        /// ListBox accepts item heights from 1 to 255 and throws ArgumentOutOfRangeException
        /// outside that range; e.g. 0 or 256 fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListItemHeight(object target, int value)
        {
            ((ListBox)target).ItemHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListSelectionMode(object target, SelectionMode value)
        {
            ((ListBox)target).SelectionMode = value;
        }

        /// <summary>
        /// DragDrop and DragOver are raised only when the control's AllowDrop is true, which none
        /// of these helpers sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlDragDropHandler(object target, object value)
        {
            ((Control)target).DragDrop += (DragEventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlDragOverHandler(object target, object value)
        {
            ((Control)target).DragOver += (DragEventHandler)value;
        }

        /// <summary>
        /// The value must be a MouseEventHandler, not an EventHandler, because MouseDown carries
        /// button and position data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlMouseDownHandler(object target, object value)
        {
            ((Control)target).MouseDown += (MouseEventHandler)value;
        }

        /// <summary>
        /// For ComboBox the height must be at least 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboItemHeight(object target, int value)
        {
            ((ComboBox)target).ItemHeight = value;
        }

        /// <summary>
        /// ComboBox allows 1 to 100 visible drop-down items and throws ArgumentOutOfRangeException
        /// outside that range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboMaxDropDownItems(object target, int value)
        {
            ((ComboBox)target).MaxDropDownItems = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetDarkGreenColor()
        {
            return Color.DarkGreen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddListSelectedIndexChanged(object target, object value)
        {
            ((ListBox)target).SelectedIndexChanged += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlDoubleClickHandler(object target, object value)
        {
            ((Control)target).DoubleClick += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetGainsboroColor()
        {
            return Color.Gainsboro;
        }

        /// <summary>
        /// GroupBox and RadioButton each declare their own TabStop, which is why these two helpers
        /// cast to the specific type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxTabStop(object target, bool value)
        {
            ((GroupBox)target).TabStop = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioButtonTabStop(object target, bool value)
        {
            ((RadioButton)target).TabStop = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddRadioCheckedChangedHandler(object target, object value)
        {
            ((RadioButton)target).CheckedChanged += (EventHandler)value;
        }

        /// <summary>
        /// The target is a combo's Items collection, not the ComboBox itself; thanks to array
        /// covariance a string[] also passes the object[] cast, and its elements are appended in
        /// order after any existing items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddComboItems(object target, object value)
        {
            ((ComboBox.ObjectCollection)target).AddRange((object[])value);
        }

        /// <summary>
        /// Tag takes any object, so no cast is applied to the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTag(object target, object value)
        {
            ((Control)target).Tag = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCheckBoxCheckedChangedHandler(object target, object value)
        {
            ((CheckBox)target).CheckedChanged += (EventHandler)value;
        }

        /// <summary>
        /// The custom pattern is used only when Format is DateTimePickerFormat.Custom, which
        /// SetDateTimePickerFormat sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateTimePickerCustomFormat(object target, object value)
        {
            ((DateTimePicker)target).CustomFormat = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateTimePickerFormat(object target, DateTimePickerFormat value)
        {
            ((DateTimePicker)target).Format = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDateTimePickerValueChangedHandler(object target, object value)
        {
            ((DateTimePicker)target).ValueChanged += (EventHandler)value;
        }

        /// <summary>
        /// Clicking a button with a DialogResult other than None on a modally shown form sets the
        /// form's DialogResult and closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonDialogResult(object target, DialogResult value)
        {
            ((Button)target).DialogResult = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelTextAlign(object target, ContentAlignment value)
        {
            ((Label)target).TextAlign = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetColorFromArgb(int red, int green, int blue)
        {
            // Alpha is fixed at 255, so the color is always opaque; each component must be 0 to
            // 255, otherwise FromArgb throws ArgumentException, e.g. (0, 128, 0) gives an opaque
            // mid green.
            return Color.FromArgb(red, green, blue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlDock(object target, DockStyle value)
        {
            ((Control)target).Dock = value;
        }

        /// <summary>
        /// Casts to ContainerControl, so a form or user control works but a plain control such as a
        /// Button does not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object target, AutoScaleMode value)
        {
            ((ContainerControl)target).AutoScaleMode = value;
        }

        /// <summary>
        /// ClientSize excludes the border and title bar, so the outer Size of the form ends up
        /// larger than this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormClientSize(object target, Size value)
        {
            ((Form)target).ClientSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlControls(object target)
        {
            // Returns the child collection as object, so the caller must cast it before adding
            // controls.
            return ((Control)target).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetDimGrayColor()
        {
            return Color.DimGray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object target, FormBorderStyle value)
        {
            ((Form)target).FormBorderStyle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormMargin(object target, Padding value)
        {
            ((Form)target).Margin = value;
        }

        /// <summary>
        /// Has the same body as SetControlName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlIdentifier(object target, object value)
        {
            ((Control)target).Name = (string)value;
        }

        /// <summary>
        /// Shown is raised only the first time the form is displayed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormShownHandler(object target, object value)
        {
            ((Form)target).Shown += (EventHandler)value;
        }

        /// <summary>
        /// Lowers the suspend count; when it reaches zero and the value is true, pending layout
        /// runs at once, while false leaves it for the next layout pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object target, bool value)
        {
            ((Control)target).ResumeLayout(value);
        }

        /// <summary>
        /// Forces a layout pass now; it has no effect while the control's layout is still
        /// suspended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyControlLayout(object target)
        {
            ((Control)target).PerformLayout();
        }

        /// <summary>
        /// Has the same body as ResumeControlLayout, so each call counts against a suspend made
        /// through either suspend helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeLayoutWithOption(object target, bool value)
        {
            ((Control)target).ResumeLayout(value);
        }
    }
}
