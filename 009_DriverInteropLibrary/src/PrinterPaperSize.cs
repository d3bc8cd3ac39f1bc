/*
 * Data holder for one paper size: a name, a numeric ID, a width and a height, with no unit fixed
 * here.
 */
namespace DriverInteropLibrary;

public class PrinterPaperSize {
	private string _name;
	private uint _id;
	private double _width;
	private double _height;

	/// <summary>
	/// Name is left null; only the ID and dimensions are set to zero.
	/// </summary>
	public PrinterPaperSize() {
		this._id = 0u;
		this._width = 0.0;
		this._height = 0.0;
	}

	public string Name {
		get {
			return this._name;
		}
		set {
			this._name = value;
		}
	}

	public uint ID {
		get {
			return this._id;
		}
		set {
			this._id = value;
		}
	}

	public double Width {
		get {
			return this._width;
		}
		set {
			this._width = value;
		}
	}

	public double Height {
		get {
			return this._height;
		}
		set {
			this._height = value;
		}
	}
}
