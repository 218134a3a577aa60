using System;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.GalaxyGraphics;
using ElleLix.Editor;

namespace IaaEditorFormLib
{
	#region - Enums Used for the IDataAttribute

	/// <summary>
	/// Enum MxDataType
	/// </summary>
	public enum MxDataType : int
	{
		// Summary:
		// The data type is not certain
		MxDataTypeUnknown = -1,
		// Summary:
		// NoData : Implies no initial value
		MxNoData = 0,
		// Summary:
		// Boolean : a value used to describe a boolean, which is
		// either TRUE or FALSE.
		MxBoolean = 1,
		// Summary:
		// Integer : a signed 32-bit value.
		MxInteger = 2,
		// Summary:
		// Float : a 32-bit IEEE floating-point value.
		MxFloat = 3,
		// Summary:
		// Double : a 64-bit IEEE floating-point value.
		MxDouble = 4,
		// Summary:
		// String : a string value.
		MxString = 5,
		// Summary:
		// Time : a date and time value.
		MxTime = 6,
		// Summary:
		// ElapsedTime : an elapsed time value.
		MxElapsedTime = 7,
		// Summary:
		// ReferenceType : a reference to another item.
		MxReferenceType = 8,
		// Summary:
		// StatusType : the status of a referenced item.
		MxStatusType = 9,
		// Summary:
		// DataTypeEnum : used to specify Data Types.
		MxDataTypeEnum = 10,
		// Summary:
		// SecurityClassificationEnum : used to specify security classifications.
		MxSecurityClassificationEnum = 11,
		// Summary:
		// DataQualityType : used to express data quality.
		MxDataQualityType = 12,
		// Summary:
		// QualifiedEnum : is a compound type, an enumeration value together with
		// the set of possible enums it is based upon.
		MxQualifiedEnum = 13,
		// Summary:
		// QualifiedStruct : is a structure of attributes.
		MxQualifiedStruct = 14,
		// Summary:
		// InternationalizedString : is a Unicode string.
		MxInternationalizedString = 15,
		// Summary:
		// string that can exceed the size limit of normal strings
		MxBigString = 16,

		// End of the list; not a data type.
		MxDataTypeEND = 17

	};

	/// <summary>
	/// Enum MxAttributeCategory
	/// </summary>
	public enum MxAttributeCategory : int
	{
		// The default value is a invalid category value
		MxCategoryUndefined = -1,
		// Summary:
		// MxCategory_PackageOnly - category of package-only attributes
		MxCategoryPackageOnly = 0,
		// Summary:
		// MxCategory_PackageOnly_Lockable - category of package-only attributes that are
		// lockable
		MxCategoryPackageOnly_Lockable = 1,
		// Summary:
		// MxCategory_Calculated - category of calculated attributes
		MxCategoryCalculated = 2,
		// Summary:
		// MxCategory_RetentiveCalculated - category of retentive calculated attributes
		MxCategoryCalculatedRetentive = 3,
		// Summary:
		// MxCategory_Writeable_U - category of writeable attributes
		MxCategoryWriteable_U = 4,
		// Summary:
		// MxCategory_Writeable_S - category of writeable attributes
		MxCategoryWriteable_S = 5,
		// Summary:
		// MxCategory_Writeable_US - category of writeable attributes
		MxCategoryWriteable_US = 6,
		// Summary:
		// MxCategory_Writeable_UC - category of writeable and configurable attributes
		MxCategoryWriteable_UC = 7,
		// Summary:
		// MxCategory_Writeable_USC - category of writeable and configurable attributes
		MxCategoryWriteable_USC = 8,
		// Summary:
		// MxCategory_Writeable_UC_Lockable - category of writeable, configurable, lockable attributes
		MxCategoryWriteable_UC_Lockable = 9,
		// Summary:
		// MxCategory_Writeable_USC_Lockable - category of writeable, configurable, lockable attributes
		MxCategoryWriteable_USC_Lockable = 10,
		// Summary:
		// MxCategory_Writeable_C_Lockable - category of configurable, lockable attributes
		MxCategoryWriteable_C_Lockable = 11,
		// Summary:
		// MxAttributeCategory_SystemSetsOnly - category of attributes used only the system
		MxCategory_SystemSetsOnly = 12,
		// Summary:
		// MxAttributeCategory_SystemWriteable - category of attributes that can only be
		// written by system
		MxCategory_SystemWriteable = 14,
		// Summary:
		// MxAttributeCategory_Constant - category of Constant attributes
		MxCategory_Constant = 15,
		// Summary:
		// MxAttributeCategory_SystemInternal_Browsable - category of System Internal Browsable attributes
		MxCategory_SystemInternal_Browsable = 16,
		// Summary:
		// MxAttributeCategory_CalculatedPackage - category of Calculated Package attributes
		MxCategory_CalculatedPackage = 17,
		// Summary:
		// MxAttributeCategory_DeleteAfterStartup - category of attributes deleted after startup
		MxCategory_DeleteAfterStartup = 18,
		// Summary:
		// End of the list
		MxAttributeCategoryEND = 19,
	};

	#endregion

	#region - Delegates and Handlers for the IEditorToGR Interface

	/// <summary>
	/// Delegate OnCloseEditorEventHandler
	/// </summary>
	public delegate void OnCloseEditorEventHandler();

	/// <summary>
	/// Delegate OnSaveAndCloseEventHandler
	/// </summary>
	public delegate void OnSaveAndCloseEventHandler();

	/// <summary>
	/// Delegate OnEditObjectHelpEventHandler
	/// </summary>
	public delegate void OnEditObjectHelpEventHandler(string ObjectPath, string ObjectName, bool IsTemplate);

	/// <summary>
	/// Delegate OnSetDataError
	/// </summary>
	public delegate void OnSetDataErrorEventHandler(string Warning);

	/// <summary>
	/// Delegate OnDataChange
	/// </summary>
	public delegate void OnDataChangeEventHandler(object Item, object SubItem, object Value);

	/// <summary>
	/// Delegate OnMarkDirty
	/// </summary>
	public delegate void OnMarkDirtyEventHandler();

	#endregion

	#region -  Delegates and Handlers Implemented By GR For The IIDEEditorCallbackUI Interface

	/// <summary>
	/// Delegate OnBeforeDataChangeEventHandler
	/// </summary>
	public delegate void OnBeforeDataChangeEventHandler(object sender, BeforeDataChangeEventArgs args);

	#endregion

	/// <summary>
	/// Internal editor form interface.
	/// </summary>
	public interface IaaEditorFormInternal
	{
		// Events that are internal to UI and GR
		void OnActivated(object sender, System.EventArgs e);
		/// <summary>
		/// Has the same (object, EventArgs) signature as OnActivated and System.EventHandler, so
		/// both methods can be attached directly as handlers for a form's activation and
		/// deactivation events. Implementers should treat the two as a pair: whatever OnActivated
		/// sets up on activation should be undone here when the form loses focus.
		/// </summary>
		void OnDectivate(object sender, System.EventArgs e);
		/// <summary>
		/// Receives the complete new title text for the editor, not a fragment to append. Nothing
		/// in this interface limits its content, so each implementer decides how a null or empty
		/// title is shown.
		/// </summary>
		void OnChangeEditorTitle(string EditorTitle);
		/// <summary>
		/// The argument is typed only as object, so an implementer must check its runtime type
		/// before using it. It should also handle null or an unexpected type without throwing,
		/// because the interface gives no guarantee about what callers pass.
		/// </summary>
		void SelectExtension(object facetInfo);
	};
}
