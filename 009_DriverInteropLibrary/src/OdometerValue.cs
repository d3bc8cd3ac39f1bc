/*
 * Plain holder for a page count and a distance, both zero until set.
 */
namespace DriverInteropLibrary;

public class OdometerValue {
	private uint _pages;
	private double _distance;

	public OdometerValue() {
		this._pages = 0;
		this._distance = 0.0;
	}

	public uint Pages {
		get {
			return this._pages;
		}
		set {
			this._pages = value;
		}
	}

	public double Distance {
		get {
			return this._distance;
		}
		set {
			this._distance = value;
		}
	}
}
