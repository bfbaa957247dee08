/*
 * Declares three internal enums for value types, status and user role, each numbered from 1, so a
 * default of 0 names no member.
 */
using System.Windows.Forms;
using System.Resources;
using IxreTec.Diagnostic;


namespace IxreTec.Diagnostic
{
	// enumeration types
	#region enums
	enum ScalarValueType
	{
		DoubleType = 1,
		FloatType,
		IntType,
		UintType,
		LongType,
		UlongType,
		BoolType,
		StringType,
		ByteArrayType
	};

	enum Status
	{
		UndefinedStatus = 1,
		Ok,
		Warning,
		Error,
		Information
	};

	enum UserRole
	{
		DefaultRole = 1,
		SupporterRole,
		EngineerRole
	}
	#endregion
}
