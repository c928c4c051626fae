/*
 * Reports that a pepXML file's modification parameter values use a format other than the one
 * expected, and records which parameter and value triggered it along with the format that was
 * deduced. The three static factories each fix a user-facing message and a matching DeducedFormat,
 * so callers pick the factory that fits the format they detected.
 */
using System;
using System.Runtime.Serialization;

namespace ProteomeDiscovererPepXml {
    /// <summary>
    /// Exception for an unexpected modification parameter value format.
    /// </summary>
    [Serializable]
    public class InvalidModificationParameterValueFormatException : Exception
    {
        public ModificationParameterType ModificationType { get; private set; } // The type of modification parameter that the value was provided for.
        public string ParameterValue { get; private set; } // The modification parameter value that caused the error.
        public ModificationParameterValueFormat DeducedFormat { get; private set; } // The parameter value format that was deduced for the parameter value.

        /// <summary>
        /// Sets DeducedFormat to HumanReadable. The properties are filled by an object initializer
        /// after the message constructor runs, which works because their private setters are
        /// reachable inside the class.
        /// </summary>
        public static InvalidModificationParameterValueFormatException ForUnexpectedlyOldPepXml(ModificationParameterType modificationType, string parameterValue) {
            return new InvalidModificationParameterValueFormatException("The modification parameter values in this file are formatted as if produced by Proteome Discoverer v1.4.\n\nPlease select that version of the plugin and try again.") {ModificationType = modificationType, ParameterValue = parameterValue, DeducedFormat = ModificationParameterValueFormat.HumanReadable};
        }

        /// <summary>
        /// Same pattern as the factory above, but it records ModificationElement as the deduced
        /// format.
        /// </summary>
        public static InvalidModificationParameterValueFormatException ForUnexpectedlyNewPepXml(ModificationParameterType modificationType, string parameterValue) {
            return new InvalidModificationParameterValueFormatException("The modification parameter values in this file are formatted as if produced by Proteome Discoverer v2.0.\n\nPlease select that version of the plugin and try again.") {ModificationType = modificationType, ParameterValue = parameterValue, DeducedFormat = ModificationParameterValueFormat.ModificationElement };
        }

        /// <summary>
        /// Used when the value fits neither known layout, so DeducedFormat is Unrecognized.
        /// </summary>
        public static InvalidModificationParameterValueFormatException ForUnrecognizedPepXml(ModificationParameterType modificationType, string parameterValue) {
            return new InvalidModificationParameterValueFormatException("The modification parameter values in this file have an unrecognised format.\n\nPlease contact support@vendor.example for assistance.") {ModificationType = modificationType, ParameterValue = parameterValue, DeducedFormat = ModificationParameterValueFormat.Unrecognized };
        }

        #region Standard Exception constructors
        /// <summary>
        /// These constructors leave the three properties at their defaults: null strings and the
        /// enum's zero value.
        /// </summary>
        public InvalidModificationParameterValueFormatException() { }

        public InvalidModificationParameterValueFormatException(string message) : base(message) { }

        public InvalidModificationParameterValueFormatException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Only the base Exception state is restored here, because the three properties are never
        /// read from info.
        /// </summary>
        protected InvalidModificationParameterValueFormatException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
