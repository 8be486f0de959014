/*
 * Stand-in for the DevExpress WinForms editors (SimpleButton, TimeEdit) and the splash screen
 * manager, with only the members FrmIngenico uses, built on standard Windows Forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        None,
        LeftCenter
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class SimpleButtonImageOptions
    {
        public Image Image { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
    }

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public DevExpress.XtraEditors.Controls.BorderStyles ButtonStyle { get; set; }

        protected override void OnCreateControl()
        {
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (ButtonStyle == DevExpress.XtraEditors.Controls.BorderStyles.HotFlat) FlatStyle = FlatStyle.Flat;
            if (Appearance.Options.UseBorderColor) FlatAppearance.BorderColor = Appearance.BorderColor;
            Image = ImageOptions.Image;
            if (ImageOptions.ImageToTextAlignment == ImageAlignToText.LeftCenter)
            {
                ImageAlign = ContentAlignment.MiddleLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            base.OnCreateControl();
        }
    }

    public class MaskSettings
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public void Set(string name, object value)
        {
            Values[name] = value;
        }
    }

    public class EditorButtonCollection : List<Controls.EditorButton>
    {
    }

    public class RepositoryItemTimeEdit : ISupportInitialize
    {
        private readonly TimeEdit owner;

        public RepositoryItemTimeEdit(TimeEdit owner)
        {
            this.owner = owner;
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public MaskSettings MaskSettings { get; } = new MaskSettings();

        public void BeginInit()
        {
        }

        /// <summary>The mask "t" is the culture's short time pattern.</summary>
        public void EndInit()
        {
            object mask;
            if (!MaskSettings.Values.TryGetValue("mask", out mask)) return;
            owner.Format = DateTimePickerFormat.Custom;
            owner.CustomFormat = (string)mask == "t" ? CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern : (string)mask;
        }
    }

    /// <summary>An editor in which the user sets a time.</summary>
    public class TimeEdit : DateTimePicker
    {
        public TimeEdit()
        {
            Properties = new RepositoryItemTimeEdit(this);
            Format = DateTimePickerFormat.Time;
            ShowUpDown = true;
        }

        public RepositoryItemTimeEdit Properties { get; }

        public object EditValue
        {
            get { return Value; }
            set { Value = (DateTime)value; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        HotFlat
    }

    public enum ButtonPredefines
    {
        Combo
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public static class SplashScreenManager
    {
        private static Form waitForm;

        public static void ShowDefaultWaitForm(string caption, string description)
        {
            CloseForm(false);
            waitForm = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, Size = new Size(260, 90), Text = caption, ShowInTaskbar = false, TopMost = true };
            waitForm.Controls.Add(new Label { Text = description, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            waitForm.Show();
            waitForm.Refresh();
        }

        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (waitForm == null) return;
            waitForm.Close();
            waitForm.Dispose();
            waitForm = null;
        }
    }
}
