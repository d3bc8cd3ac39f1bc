/*
 * Resolution pair that defaults to 96 by 96. Field initializers run before either constructor
 * body, so the two-argument constructor overrides them.
 */
namespace DriverInteropLibrary;

public class PrinterResolution {
	public PrinterResolution(uint x, uint y) {
		this._x = x;
		this._y = y;
	}

	private uint _x = 96u;
	private uint _y = 96u;

	public PrinterResolution() {
	}

	public uint X {
		get {
			return this._x;
		}
		set {
			this._x = value;
		}
	}

	public uint Y {
		get {
			return this._y;
		}
		set {
			this._y = value;
		}
	}
}
