namespace DriverInteropLibrary;

public partial class SecurityInfo {
	
	private SecurityObjectType _objectType;
	private string _objectName;
	
	#region Constructors

	/// <summary>
	/// Runs once, before the first use of the type, to enable the privileges that the SACL reads
	/// below rely on.
	/// </summary>
	static SecurityInfo() {
		EnableSecurityPrivileges();
	}
	
	#endregion

	public SecurityInfo(string objectName, SecurityObjectType objectType) {
		this._objectName = objectName;
		this._objectType = objectType;
	}
	
	public string DACL { 
		get { 
			// The selector values 1 for owner, 2 for group, 4 for DACL and 8 for SACL choose which
			// part of the security descriptor is returned.
			return this.GetNamedSecuritySDDL(4); 
		} 
	}

	public string SACL { 
		get { 
			return this.GetNamedSecuritySDDL(8); 
		} 
	}

	public string Owner { 
		get { 
			return this.GetNamedSecuritySDDL(1); 
		} 
	}

	public string Group {
		get {
			return this.GetNamedSecuritySDDL(2);
		}
	}
}
