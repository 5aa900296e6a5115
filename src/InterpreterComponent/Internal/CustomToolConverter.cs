using System;

using System.ComponentModel;
using System.Globalization;

namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
	/// <summary>
	/// This converter class is used to convert the strings stored in the Settings
	/// file of this component to actual custom tool objects and vice versa
	/// </summary>
	class CustomToolConverter : TypeConverter
	{
		#region private constants
		const string WrongType = "The type passed along is not of the type CustomTool!";
		const string WrongNumberOfArgs = "Wrong number of arguments.";
		/// <summary>
		/// Field separator for the settings string. A property value containing '|' splits into an
		/// extra field and shifts every field after it, so properties must not contain it.
		/// </summary>
		internal const char Separator = '|';
		#endregion

		#region public methods

		/// <summary>
		/// Overrides the default of the base class: Returns whether the object can be converted
		/// </summary>
		/// <param name="context">The type descriptor context</param>
		/// <param name="sourceType">The type that shall be converted</param>
		/// <returns>see above</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Only strings are parsed here; other source types fall back to the base converter.
			if (sourceType == typeof(string))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Overrides the default of the base class: Returns whether the object can be converted
		/// </summary>
		/// <param name="context">The type descriptor context</param>
		/// <param name="destinationType">The desired target type</param>
		/// <returns>see above</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Overrides the default of the base class: Creates a custom tool object from a string created in a previous session
		/// </summary>
		/// <param name="context">The type descriptor context</param>
		/// <param name="culture">The culture information</param>
		/// <param name="value">The value to convert, which is expected to be a string</param>
		/// <returns>Custom tool or null (if any error happens)</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Null input yields no tool and shows no error message.
			if (value == null)
				return null;

			try
			{
				if (value is string)
				{
					string serializedData = value as string;

					// ConvertTo writes an empty string for a null tool, so it maps back to null
					// without an error message.
					if ( serializedData.Length <= 0 )
						return null;

					// Field order matches ConvertTo: 0 name, 1 description, 2 file name, 3 file
					// path, 4 arguments, 5 working directory, 6 icon, 7 tool type, 8 show output.
					// Example: "Lint|Checks|lint.py|C:\tools|-v|C:\work|lint.ico|PythonTool|True"
					// gives nine fields.
					string[] args = serializedData.Split(Separator);
					if ( args.Length < 3 )
						throw new Exception(WrongNumberOfArgs);

					CustomTool customTool = null;
					// These names are the enum names ConvertTo writes. An unrecognised name leaves
					// Unspecified, which loads as an external tool.
					CustomToolType customToolType = CustomToolType.Unspecified;
					if ( args[7] == "PythonTool" )
						customToolType = CustomToolType.PythonTool;
					else if ( args[7] == "ExternalTool" )
						customToolType = CustomToolType.ExternalTool;
					else if ( args[7] == "Unspecified" )
						customToolType = CustomToolType.Unspecified;

					switch ( customToolType )
					{
						case CustomToolType.PythonTool:
							customTool = new PythonCustomTool();
							break;
						case CustomToolType.ExternalTool:
							customTool = new ExternalCustomTool();
							break;
						// An ExternalCustomTool constructor sets ExternalTool and nothing below
						// changes it, so a stored Unspecified entry reloads as ExternalTool.
						case CustomToolType.Unspecified:
							customTool = new ExternalCustomTool();
							break;
					}


					if ( customTool == null)
						return null;

					customTool.Name = args[0];
					customTool.Description = args[1];
					customTool.ExecutableFileName = args[2];
					customTool.ExecutableFilePath = args[3];
					customTool.Arguments = args[4];
					customTool.WorkingDirectory = args[5];
					customTool.IconFilePathName = args[6];
					// The ninth field is optional. Entries with only eight fields load with
					// ShowOutput false.
					if ( args.Length > 8 )
					{
						string showOutput = args[8];
						customTool.ShowOutput = false;
						// This matches the "True" written by bool.ToString, ignoring case. Any
						// other text means false.
						if ( showOutput.ToLower().CompareTo("true") == 0 )
						{
							customTool.ShowOutput = true;
						}
					}
					else
					{
						customTool.ShowOutput = false; // no output in old settings files
					}
					return customTool;

				}
				else
				{
					return base.ConvertFrom(context, culture, value);
				}
			}
			catch ( Exception )
			{
				// Any parse failure shows the conversion error and returns null. CreateCustomTools
				// then skips that entry, and the rest still load.
				Messages.CustomToolConversionErrorMessage errorMsg = new Messages.CustomToolConversionErrorMessage();
				errorMsg.Submit().Display();
				return null;
			}
		}

		/// <summary>
		/// Overrides the default of the base class: Creates a string from a custom tool.
		/// This function can handle null as the input value. It returns an empty string in this case.
		/// </summary>
		/// <param name="context">The type descriptor context</param>
		/// <param name="culture">The culture information</param>
		/// <param name="value">The value to convert, which is expected to be a custom tool object</param>
		/// <param name="destinationType">The desired target type, which is expected to be string</param>
		/// <returns>see above</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A value that is not a tool throws even when the destination type is not string. Null
			// is let through and written as an empty string.
			if ((value != null) && !(value is CustomTool))
				throw new Exception(WrongType);

			if (destinationType == typeof(string))
			{
				if (value == null)
					return string.Empty;

				CustomTool customTool = value as CustomTool;
				// Nine fields are joined by Separator in the order ConvertFrom reads them. The
				// tool type is written as its enum name and ShowOutput as "True" or "False".
				// ErrMessage, OutMessage and Interpreter are not stored.
				string formatString = "{0}" + Separator + "{1}" + Separator + "{2}" + Separator + "{3}" +
								Separator + "{4}" + Separator + "{5}"  + Separator + "{6}" + Separator + "{7}" + Separator + "{8}";

				return string.Format(formatString, customTool.Name, customTool.Description, customTool.ExecutableFileName, customTool.ExecutableFilePath,
									customTool.Arguments, customTool.WorkingDirectory, customTool.IconFilePathName, customTool.ToolType, customTool.ShowOutput.ToString());
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion public methods
	}
}
