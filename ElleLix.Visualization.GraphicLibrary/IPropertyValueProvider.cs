namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// IPropertyValueProvider interface to provides options for getting datasource for custom properties
	/// </summary>
	public interface IPropertyValueProvider
	{
		/// <summary>
		/// Values are keyed by property name; ResetValue returns a name to its default source.
		/// </summary>
		object GetValue(string propertyName);
		void SetValue(string propertyName, object value);
		void ResetValue(string propertyName);
	}
}
