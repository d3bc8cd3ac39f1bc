using System;
using System.Collections.Generic;
using Maestro.Application.Properties;

namespace Maestro.Application
{
    /// <summary>
    /// Inventory units and names. Usage is kept in base units (pages, meters, days) and shown in
    /// the item's tracking unit (Pages, Meters, Centimeters, Inches, Feet, Days, Weeks).
    /// </summary>
    public static class InventoryUtility
    {
        // Predefined item types and their categories.
        private static readonly Dictionary<string, string> _predefinedTypes = new Dictionary<string, string>
        {
            { "Media", "Media" },
            { "Ribbon", "Pigment" },
            { "Print Head", "Hardware" }
        };

        internal static Dictionary<string, string> PredefinedTypes
        {
            get { return _predefinedTypes; }
        }

        private static double BaseUnitsPerTrackingUnit(string tracking)
        {
            switch (tracking)
            {
                case "Centimeters": return 0.01;
                case "Inches": return 0.0254;
                case "Feet": return 0.3048;
                case "Weeks": return 7;
            }
            return 1;
        }

        public static double ConvertToTrackingUnits(string tracking, double baseValue)
        {
            return baseValue / BaseUnitsPerTrackingUnit(tracking);
        }

        public static double ConvertToBaseUnits(string tracking, double trackingValue)
        {
            return trackingValue * BaseUnitsPerTrackingUnit(tracking);
        }

        /// <summary>
        /// What the installed item has used, its adjustment (the use before it was tracked)
        /// included, in its tracking unit.
        /// </summary>
        public static double GetAssociatedItemUsed(NetworkDataSet nds, NetworkDataSet.ItemAssociationRow associationRow)
        {
            double used = nds.GetAssociatedItemUsed(associationRow);
            if (!associationRow.IsNull("UsageLevelAdjustment"))
                used += associationRow.UsageLevelAdjustment;
            return ConvertToTrackingUnits(associationRow.Tracking, used);
        }

        /// <summary>
        /// "used / maximum unit" for the Used display modes, "left / maximum unit" for the
        /// Remaining ones and "n% left" for PercentageRemaining.
        /// </summary>
        public static string GenerateUsageTrackingText(NetworkDataSet nds, NetworkDataSet.ItemAssociationRow associationRow, NetworkDataSet.ItemDefinitionRow itemDefinitionRow)
        {
            string tracking = associationRow.Tracking;
            double maximum = ConvertToTrackingUnits(tracking, associationRow.UsageLevelMaximum);
            double used = GetAssociatedItemUsed(nds, associationRow);
            string format = "F" + GetDecimalPlacesForTotal(tracking);

            switch (itemDefinitionRow.DisplayAs)
            {
                case "PercentageRemaining":
                    double percent = maximum > 0 ? (maximum - used) / maximum * 100 : 0;
                    return percent.ToString("F0") + Resources._percent + " " + Resources.percentRemaining;
                case "LifetimeUsed":
                case "LengthUsed":
                    return used.ToString(format) + " / " + maximum.ToString(format) + " " + GetUnitAbbreviation(tracking);
            }
            return (maximum - used).ToString(format) + " / " + maximum.ToString(format) + " " + GetUnitAbbreviation(tracking);
        }

        private static string GetUnitAbbreviation(string tracking)
        {
            switch (tracking)
            {
                case "Meters": return Resources.measurementAbbrevMeters;
                case "Centimeters": return Resources.measurementAbbrevCentimeters;
                case "Inches": return Resources.measurementAbbrevInches;
                case "Feet": return Resources.measurementAbbrevFeet;
                case "Weeks": return Resources.measurementAbbrevWeeks;
                case "Days": return Resources.measurementAbbrevDays;
            }
            return Resources.measurementAbbrevPages;
        }

        public static int GetDecimalPlacesForTotal(string tracking)
        {
            switch (tracking)
            {
                case "Meters":
                case "Feet":
                case "Weeks":
                    return 1;
            }
            return 0;
        }

        public static int GetDecimalPlacesForLevel(string tracking, string displayAs)
        {
            return displayAs == "PercentageRemaining" ? 0 : GetDecimalPlacesForTotal(tracking);
        }

        public static string GetLocalizedItemCategory(string category)
        {
            return String.IsNullOrEmpty(category) ? Resources.CategoryNotSpecified : category;
        }

        public static string GetUnlocalizedItemCategory(string category)
        {
            return category == Resources.CategoryNotSpecified ? "" : category;
        }

        public static string GetLocalizedItemType(string type)
        {
            return type;
        }

        public static string GetUnlocalizedItemType(string type)
        {
            return type;
        }

        public static bool IsPredefinedItemType(string type)
        {
            return type != null && _predefinedTypes.ContainsKey(type);
        }
    }
}
