// Stand-in for Telerik.Web.UI input controls: RadNumericTextBox (over RadInputControl),
// RadDatePicker (<input type="date">, SelectedDate), RadTimePicker (<input type="time">, SelectedTime)
// and RadButton (a Button with client handlers). Values are posted by the browser and kept across postbacks;
// TextChanged / SelectedDateChanged are raised on the postback that changes the value.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI.Calendar
{
    public class SelectedDateChangedEventArgs : EventArgs
    {
        public SelectedDateChangedEventArgs(DateTime? oldDate, DateTime? newDate)
        {
            OldDate = oldDate;
            NewDate = newDate;
        }

        public DateTime? OldDate { get; private set; }
        public DateTime? NewDate { get; private set; }
    }

    public delegate void SelectedDateChangedEventHandler(object sender, SelectedDateChangedEventArgs e);
}

namespace Telerik.Web.UI
{
    public abstract class RadInputControl : WebControl, IPostBackDataHandler
    {
        protected RadInputControl() : base(HtmlTextWriterTag.Input)
        {
        }

        public virtual string Text
        {
            get { return (string)ViewState["Text"] ?? ""; }
            set { ViewState["Text"] = value; }
        }

        public bool AutoPostBack { get; set; }
        public bool ReadOnly { get; set; }
        public string EmptyMessage { get; set; }
        public int MaxLength { get; set; }
        public string Skin { get; set; }

        public event EventHandler TextChanged;

        protected virtual string InputType
        {
            get { return "text"; }
        }

        public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || ReadOnly || !Enabled || posted == Text)
                return false;
            Text = posted;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "input", new { id = ClientID });
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, InputType);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            if (ReadOnly)
                writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            if (MaxLength > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, MaxLength.ToString(CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(EmptyMessage))
                writer.AddAttribute("placeholder", EmptyMessage);
            if (AutoPostBack)
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, ""));
            RadScript.WithClass(this, "RadInput", () => base.AddAttributesToRender(writer));
        }
    }

    public class RadNumericTextBox : RadInputControl
    {
        /// <summary>
        /// When MinValue or MaxValue is not set, the range here is the whole double range and no
        /// min or max attribute is rendered, unlike Telerik's RadNumericTextBox, whose defaults are
        /// -70368744177664 and 70368744177664.
        /// </summary>
        public double MinValue { get; set; } = double.MinValue;
        public double MaxValue { get; set; } = double.MaxValue;

        public double? Value
        {
            get
            {
                double d;
                return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : (double?)null;
            }
            set { Text = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : ""; }
        }

        protected override string InputType
        {
            get { return "number"; }
        }

        public override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            bool changed = base.LoadPostData(postDataKey, postCollection);
            double? v = Value;
            if (v.HasValue && (v < MinValue || v > MaxValue))
                Value = Math.Min(MaxValue, Math.Max(MinValue, v.Value));
            return changed;
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (MinValue != double.MinValue)
                writer.AddAttribute("min", MinValue.ToString(CultureInfo.InvariantCulture));
            if (MaxValue != double.MaxValue)
                writer.AddAttribute("max", MaxValue.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute("step", "any");
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>A date box (the browser's date input posts yyyy-MM-dd; other date forms are parsed too).</summary>
    public class RadDatePicker : WebControl, IPostBackDataHandler
    {
        private DateTime? oldDate;

        public RadDatePicker() : base(HtmlTextWriterTag.Input)
        {
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)ViewState["SelectedDate"]; }
            set { ViewState["SelectedDate"] = value; }
        }

        /// <summary>
        /// DbSelectedDate is typed DateTime? in this stub, unlike Telerik's RadDatePicker, where it
        /// is an object so that a DBNull from a data source can be bound to it.
        /// </summary>
        public DateTime? DbSelectedDate
        {
            get { return SelectedDate; }
            set { SelectedDate = value; }
        }

        public DateTime MinDate { get; set; } = new DateTime(1900, 1, 1);
        public DateTime MaxDate { get; set; } = new DateTime(2099, 12, 31);
        public bool AutoPostBack { get; set; }
        public string OnClientDateSelected { get; set; }
        public string Skin { get; set; }

        public event Calendar.SelectedDateChangedEventHandler SelectedDateChanged;

        protected virtual string InputType
        {
            get { return "date"; }
        }

        protected virtual string Format(DateTime? value)
        {
            return value.HasValue ? value.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";
        }

        protected virtual DateTime? Parse(string text, DateTime? current)
        {
            DateTime d;
            if (DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ||
                DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                return d.Date;
            return null;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || !Enabled)
                return false;
            DateTime? value = Parse(posted.Trim(), SelectedDate);
            if (value == SelectedDate)
                return false;
            oldDate = SelectedDate;
            SelectedDate = value;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            if (SelectedDateChanged != null)
                SelectedDateChanged(this, new Calendar.SelectedDateChangedEventArgs(oldDate, SelectedDate));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "input", new { id = ClientID, onChange = OnClientDateSelected });
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, InputType);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Format(SelectedDate));
            if (InputType == "date")
            {
                writer.AddAttribute("min", MinDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                writer.AddAttribute("max", MaxDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            if (AutoPostBack)
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, ""));
            RadScript.WithClass(this, "RadPicker", () => base.AddAttributesToRender(writer));
        }
    }

    /// <summary>A time box (HH:mm); SelectedTime is the time of day, SelectedDate today at that time.</summary>
    public class RadTimePicker : RadDatePicker
    {
        public TimeSpan? SelectedTime
        {
            get { return SelectedDate.HasValue ? SelectedDate.Value.TimeOfDay : (TimeSpan?)null; }
            set { SelectedDate = value.HasValue ? DateTime.Today.Add(value.Value) : (DateTime?)null; }
        }

        protected override string InputType
        {
            get { return "time"; }
        }

        protected override string Format(DateTime? value)
        {
            return value.HasValue ? value.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : "";
        }

        protected override DateTime? Parse(string text, DateTime? current)
        {
            TimeSpan t;
            DateTime d;
            if (TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out t))
                return (current.HasValue ? current.Value.Date : DateTime.Today).Add(t);
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                return d;
            return null;
        }
    }

    /// <summary>A button that posts back (Click/Command) unless AutoPostBack="false"; OnClientClicking(sender, args)
    /// can cancel with args.set_cancel(true); OnClientClicked(sender, args) runs on click; NavigateUrl opens a link.</summary>
    public class RadButton : Button
    {
        public RadButton()
        {
            AutoPostBack = true;
        }

        public bool AutoPostBack { get; set; }
        public string OnClientClicking { get; set; }
        public string OnClientClicked { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }
        public string Skin { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "input", new { id = ClientID });
            string js = "var a={c:false,set_cancel:function(v){this.c=v;},get_cancel:function(){return this.c;}},b=RadStub.find('" + ClientID + "');";
            if (!string.IsNullOrEmpty(OnClientClicking))
                js += "RadStub.call('" + OnClientClicking + "',b,a);if(a.c)return false;";
            if (!string.IsNullOrEmpty(OnClientClicked))
                js += "RadStub.call('" + OnClientClicked + "',b,a);";
            if (!string.IsNullOrEmpty(NavigateUrl))
                js += "window.open('" + ResolveClientUrl(NavigateUrl) + "','" + (string.IsNullOrEmpty(Target) ? "_self" : Target) + "');return false;";
            else if (!AutoPostBack)
                js += "return false;";
            OnClientClick = js;
        }
    }
}
