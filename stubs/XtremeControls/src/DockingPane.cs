// Stands in for the DockingPane ActiveX control and its interop (XtremeDockingPane, AxXtremeDockingPane)
// as the Librarian's main window uses it: panes docked left, right or below another pane fill the
// form's client area less the borders the form asks for; each pane shows its title and the control
// attached to it by window handle. Layouts are exchanged as each pane's closed state and size.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace XtremeDockingPane
{
	public enum DockingDirection
	{
		xtpPaneDockLeft,
		xtpPaneDockRight,
		xtpPaneDockBottom,
	}

	public enum DockingPaneKeyboardNavigate
	{
		xtpPaneKeyboardUseAll = 1,
	}

	public enum VisualTheme
	{
		xtpThemeOffice2003 = 1,
	}

	public enum XTPImageState
	{
		xtpImageNormal,
	}

	public interface PropExchange
	{
		bool Loading { get; }
		object Value { get; set; }
		void CreateAsXML(bool Loading, string Section);
		void ExchangeInt(string PropName, ref int Value, int DefaultValue);
	}

	public interface IDockingPaneGlobalSettings
	{
		string License { get; set; }
	}

	public class DockingPaneGlobalSettings : IDockingPaneGlobalSettings
	{
		public string License { get; set; }
		public PropExchange CreatePropExchange() => new XtremeControls.PropertyExchange();
	}

	public class DockingPaneGlobalSettingsClass : DockingPaneGlobalSettings
	{
	}

	public class DockingPaneOptions
	{
		public bool AlphaDockingContext { get; set; }
		public bool ShowDockingContextStickers { get; set; }
		public bool ShowCaptionMaximizeButton { get; set; }
		public bool ThemedFloatingFrames { get; set; }
		public bool LunaColors { get; set; }
		public string FloatingFrameCaption { get; set; }
		public bool HideClient { get; set; }
	}

	public class DockingPaneIcons
	{
		internal readonly ImageList List = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

		/// <summary>
		/// On a 64-bit host the handle passed as an int has lost its upper half; no bitmap is read.
		/// </summary>
		public void AddBitmap(int Handle, object Commands, XTPImageState imageState, bool Alpha)
		{
			if (IntPtr.Size == 4)
			{
				List.Images.Add(Commands.ToString(), Image.FromHbitmap(new IntPtr(Handle)));
			}
		}
	}

	public class Pane
	{
		readonly AxXtremeDockingPane.AxDockingPane owner;
		internal readonly Panel Frame = new Panel();
		readonly Label caption = new Label { Dock = DockStyle.Top, Height = 20, ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
		internal readonly Panel Body = new Panel { Dock = DockStyle.Fill };
		internal readonly DockingDirection Direction;
		internal readonly Pane Neighbour;
		internal int Width, Height;
		string title;
		bool closed;

		internal Pane(AxXtremeDockingPane.AxDockingPane owner, int id, int width, int height, DockingDirection direction, Pane neighbour)
		{
			this.owner = owner;
			Id = id;
			Width = width;
			Height = height;
			Direction = direction;
			Neighbour = neighbour;
			caption.ImageList = owner.Icons.List;
			Frame.Controls.Add(Body);
			Frame.Controls.Add(caption);
		}

		public int Id { get; }

		public string Title
		{
			get { return title; }
			set { title = value; caption.Text = "     " + value; }
		}

		public int IconId
		{
			set { caption.ImageKey = value.ToString(); }
		}

		public bool Closed
		{
			get { return closed; }
			set { closed = value; owner.RecalcLayout(); }
		}

		/// <summary>
		/// The window shown in the pane.
		/// </summary>
		public int Handle
		{
			set { Control.FromHandle(new IntPtr(value)).Parent = Body; }
		}
	}

	public class DockingPaneLayout
	{
		internal readonly Dictionary<int, int[]> States = new Dictionary<int, int[]>();

		public void DoPropExchange(PropExchange pPX)
		{
			foreach (KeyValuePair<int, int[]> state in States)
			{
				for (int i = 0; i < 3; i++)
				{
					pPX.ExchangeInt("Pane" + state.Key + "." + i, ref state.Value[i], pPX.Loading ? state.Value[i] : -1);
				}
			}
		}
	}
}

namespace AxXtremeDockingPane
{
	using XtremeDockingPane;

	public class _DDockingPaneEvents_AttachPaneEvent
	{
		public Pane item;

		public _DDockingPaneEvents_AttachPaneEvent(Pane item)
		{
			this.item = item;
		}
	}

	public class _DDockingPaneEvents_GetClientBordersWidthEvent
	{
		public int top;
		public int bottom;
	}

	public delegate void _DDockingPaneEvents_AttachPaneEventHandler(object sender, _DDockingPaneEvents_AttachPaneEvent e);
	public delegate void _DDockingPaneEvents_GetClientBordersWidthEventHandler(object sender, _DDockingPaneEvents_GetClientBordersWidthEvent e);

	public class AxDockingPane : Control, ISupportInitialize
	{
		readonly List<Pane> panes = new List<Pane>();
		readonly HashSet<Pane> attached = new HashSet<Pane>();

		public event _DDockingPaneEvents_AttachPaneEventHandler AttachPaneEvent;
		public event _DDockingPaneEvents_GetClientBordersWidthEventHandler GetClientBordersWidth;

		public AxHost.State OcxState { get; set; }
		public DockingPaneOptions Options { get; } = new DockingPaneOptions();
		public DockingPaneIcons Icons { get; } = new DockingPaneIcons();
		public VisualTheme VisualTheme { get; set; }
		public DockingPaneKeyboardNavigate KeyboardNavigate { get; private set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void EnableKeyboardNavigate(DockingPaneKeyboardNavigate navigate)
		{
			KeyboardNavigate = navigate;
		}

		public Pane CreatePane(int id, int width, int height, DockingDirection direction, Pane neighbour)
		{
			Pane pane = new Pane(this, id, width, height, direction, neighbour);
			panes.Add(pane);
			Controls.Add(pane.Frame);
			RecalcLayout();
			return pane;
		}

		public Pane FindPane(int id) => panes.FirstOrDefault(p => p.Id == id);

		/// <summary>
		/// A layout holding the panes' present state, which a layout exchange reads or replaces.
		/// </summary>
		public DockingPaneLayout CreateLayout()
		{
			DockingPaneLayout layout = new DockingPaneLayout();
			GetLayout(layout);
			return layout;
		}

		public void GetLayout(DockingPaneLayout layout)
		{
			foreach (Pane pane in panes)
			{
				layout.States[pane.Id] = new[] { pane.Closed ? 1 : 0, pane.Width, pane.Height };
			}
		}

		public void SetLayout(DockingPaneLayout layout)
		{
			foreach (Pane pane in panes.Where(p => layout.States.ContainsKey(p.Id)))
			{
				int[] state = layout.States[pane.Id];
				pane.Width = state[1];
				pane.Height = state[2];
				pane.Closed = state[0] != 0;
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (Parent != null)
			{
				Parent.Resize += (s, a) => RecalcLayout();
			}
		}

		/// <summary>
		/// Places the panes: those with no neighbour take their width from the left or right of what
		/// is left, the last of them the rest; a pane docked below another takes its height from it.
		/// </summary>
		public void RecalcLayout()
		{
			if (Parent == null)
			{
				return;
			}
			_DDockingPaneEvents_GetClientBordersWidthEvent borders = new _DDockingPaneEvents_GetClientBordersWidthEvent();
			GetClientBordersWidth?.Invoke(this, borders);
			Rectangle client = Parent.ClientRectangle;
			Bounds = new Rectangle(client.Left, client.Top + borders.top, client.Width, Math.Max(0, client.Height - borders.top - borders.bottom));
			Rectangle rest = ClientRectangle;
			Dictionary<Pane, Rectangle> places = new Dictionary<Pane, Rectangle>();
			List<Pane> open = panes.Where(p => !p.Closed).ToList();
			foreach (Pane pane in open.Where(p => p.Neighbour == null))
			{
				int width = pane == open.Last(p => p.Neighbour == null) ? rest.Width : Math.Min(pane.Width, rest.Width);
				bool left = pane.Direction != DockingDirection.xtpPaneDockRight;
				places[pane] = new Rectangle(left ? rest.Left : rest.Right - width, rest.Top, width, rest.Height);
				rest = new Rectangle(left ? rest.Left + width : rest.Left, rest.Top, rest.Width - width, rest.Height);
			}
			foreach (Pane pane in open.Where(p => p.Neighbour != null))
			{
				Rectangle place = places.TryGetValue(pane.Neighbour, out Rectangle r) ? r : rest;
				int height = Math.Min(pane.Height, place.Height);
				places[pane] = new Rectangle(place.Left, place.Bottom - height, place.Width, height);
				if (places.ContainsKey(pane.Neighbour))
				{
					places[pane.Neighbour] = new Rectangle(place.Left, place.Top, place.Width, place.Height - height);
				}
			}
			foreach (Pane pane in panes)
			{
				bool shown = places.TryGetValue(pane, out Rectangle place);
				pane.Frame.Visible = shown;
				pane.Frame.Bounds = place;
				if (shown && attached.Add(pane))
				{
					AttachPaneEvent?.Invoke(this, new _DDockingPaneEvents_AttachPaneEvent(pane));
				}
			}
		}
	}
}
