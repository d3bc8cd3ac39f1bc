// Stands in for the ActiveX hosting of the Ax wrappers (AxReportControl, AxFieldChooser) where Mono's
// AxHost has none: off Windows it creates no control, its WndProc handles no message, and its
// CreateHandle, OnHandleCreated, SetVisibleCore, GetScaledBounds, OnLostFocus, ProcessMnemonic, EditMode
// and type descriptor throw. The wrappers derive from this class. On Windows it is plain AxHost.
// Elsewhere GetOcx gives the managed stand-in whose Guid is the wrapper's CLSID, hosted as the
// wrapper's child, and the control's events go to the sink the wrapper creates.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XtremeControls
{
	public abstract class StandInAxHost : AxHost, ISupportInitialize, ICustomTypeDescriptor
	{
		internal static readonly bool NoActiveX = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
		static readonly Action<Control> createHandle = ControlMethod<Action<Control>>("CreateHandle");
		static readonly Action<Control, EventArgs> onHandleCreated = ControlMethod<Action<Control, EventArgs>>("OnHandleCreated");
		static readonly Action<Control, EventArgs> onLostFocus = ControlMethod<Action<Control, EventArgs>>("OnLostFocus");
		static readonly Action<Control, bool> setVisibleCore = ControlMethod<Action<Control, bool>>("SetVisibleCore");
		static readonly Func<Control, char, bool> processMnemonic = ControlMethod<Func<Control, char, bool>>("ProcessMnemonic");
		static readonly MessageHandler wndProc = ControlMethod<MessageHandler>("WndProc");
		static readonly Func<Control, Rectangle, SizeF, BoundsSpecified, Rectangle> getScaledBounds = ControlMethod<Func<Control, Rectangle, SizeF, BoundsSpecified, Rectangle>>("GetScaledBounds");

		readonly Guid clsid;
		Control standIn;

		protected StandInAxHost(string clsid) : base(clsid)
		{
			this.clsid = new Guid(clsid);
		}

		/// <summary>
		/// The ActiveX control, or where there is none the stand-in.
		/// </summary>
		public new object GetOcx()
		{
			return base.GetOcx() ?? standIn;
		}

		void Attach()
		{
			if (!NoActiveX || standIn != null)
			{
				return;
			}
			Type type = typeof(StandInAxHost).Assembly.GetTypes().First(t => t.IsDefined(typeof(GuidAttribute), false) && t.GUID == clsid);
			standIn = (Control)Activator.CreateInstance(type);
			standIn.Dock = DockStyle.Fill;
			Controls.Add(standIn);
			// Focus goes to the stand-in: AxHost takes no keyboard input here.
			SetStyle(ControlStyles.Selectable, false);
			AttachInterfaces();
			if (standIn is IEventSource source)
			{
				// The wrapper's CreateSink would make a connection point, whose finalizer throws under
				// Mono and ends the process: make the wrapper's sink here and hand it to the stand-in.
				foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				{
					if (source.Events.IsAssignableFrom(field.FieldType))
					{
						object value = Activator.CreateInstance(field.FieldType, this);
						field.SetValue(this, value);
						source.Sink = value;
					}
				}
			}
		}

		void ISupportInitialize.BeginInit()
		{
			BeginInit();
		}

		void ISupportInitialize.EndInit()
		{
			EndInit();
			Attach();
		}

		/// <summary>
		/// Whether the control is editing; the stand-in report control is while a cell is edited.
		/// </summary>
		public new bool EditMode => NoActiveX ? standIn is ReportView view && view.EditMode : base.EditMode;

		protected new bool PropsValid()
		{
			return NoActiveX || base.PropsValid();
		}

		protected override void CreateHandle()
		{
			if (!NoActiveX)
			{
				base.CreateHandle();
				return;
			}
			Attach();
			createHandle(this);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			if (NoActiveX) onHandleCreated(this, e); else base.OnHandleCreated(e);
		}

		protected override void WndProc(ref Message m)
		{
			if (NoActiveX) wndProc(this, ref m); else base.WndProc(ref m);
		}

		protected override bool ProcessMnemonic(char charCode)
		{
			return NoActiveX ? processMnemonic(this, charCode) : base.ProcessMnemonic(charCode);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (NoActiveX) onLostFocus(this, e); else base.OnLostFocus(e);
		}

		protected override void SetVisibleCore(bool value)
		{
			if (NoActiveX) setVisibleCore(this, value); else base.SetVisibleCore(value);
		}

		protected override Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
		{
			return NoActiveX ? getScaledBounds(this, bounds, factor, specified) : base.GetScaledBounds(bounds, factor, specified);
		}

		/// <summary>
		/// Calls Control's own implementation of a method that AxHost overrides.
		/// </summary>
		static T ControlMethod<T>(string name) where T : Delegate
		{
			MethodInfo invoke = typeof(T).GetMethod("Invoke");
			Type[] types = invoke.GetParameters().Select(p => p.ParameterType).ToArray();
			MethodInfo method = typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types.Skip(1).ToArray(), null);
			DynamicMethod call = new DynamicMethod(name, invoke.ReturnType, types, typeof(StandInAxHost), true);
			ILGenerator il = call.GetILGenerator();
			for (short i = 0; i < types.Length; i++)
			{
				il.Emit(OpCodes.Ldarg, i);
			}
			il.Emit(OpCodes.Call, method);
			il.Emit(OpCodes.Ret);
			return (T)call.CreateDelegate(typeof(T));
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
		string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
		string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
		TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => TypeDescriptor.GetProperties(this, true);
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) => TypeDescriptor.GetProperties(this, attributes, true);
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;
	}

	delegate void MessageHandler(Control control, ref Message m);

	/// <summary>
	/// A stand-in that raises events on the sink of the events interface it names.
	/// </summary>
	interface IEventSource
	{
		Type Events { get; }
		object Sink { set; }
	}
}
