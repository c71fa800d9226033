using Microsoft.AspNetCore.Components;

using System.Collections.Generic;
using System.ComponentModel;

namespace FastReport.Web.Blazor.Components.Internal.ExportSettings
{
    /// <summary>
    /// Base class for Blazor components that display export settings in report preview space
    /// </summary>
    public abstract class ExportSettingsBase : ComponentBase
    {
        /// <summary>
        /// Gets ot sets web report adapter component
        /// </summary>
        [Parameter, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WebReport WebReport { get; set; }

        /// <summary>
        /// Export parameters for current report
        /// </summary>
        [Parameter, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<string, string> ExportParameters { get; set; }

        /// <inheritdoc/>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            // Localization runs on every parameter set, not only on the first, so subclasses can
            // build their texts from the current WebReport.
            LocalizeForm();
        }

        /// <summary>
        /// Abstract method for localize form control parameters
        /// </summary>
        protected abstract void LocalizeForm();

        /// <summary>
        /// Check state for settings property
        /// </summary>
        /// <param name="key">Property name</param>
        /// <returns>Class name if property value is enable</returns>
        protected string IsActive(string key)
        {
            // A missing key counts as inactive, the same as any value other than the exact string
            // "true".
            if (ExportParameters.TryGetValue(key, out string state))
            {
                if (state == "true")
                {
                    return "active-button";
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Localize form control parameters
        /// </summary>
        /// <param name="id">Parameter id</param>
        /// <returns>Parameter id as is</returns>
        protected string Localize(string id)
        {
            // Returns the id unchanged; no lookup is made.
            return id;
        }

        /// <summary>
        /// Change bool property value
        /// </summary>
        /// <param name="propName">Property name</param>
        /// <param name="defaultValueIsTrue">Default value is true</param>
        protected void ChangeBoolValue(string propName, bool defaultValueIsTrue = true)
        {

            if (ExportParameters.TryGetValue(propName, out string state))
            {
                // Any stored value other than "true", including "True" or an empty string, flips
                // to "true".
                ExportParameters[propName] = state == "true" ? "false" : "true";
            }
            else
            {
                // When the key is missing, the first toggle stores the default itself instead of
                // inverting it; with the default true, the first click gives "true".
                ExportParameters[propName] = defaultValueIsTrue ? "true" : "false";
            }
        }
    }
}
