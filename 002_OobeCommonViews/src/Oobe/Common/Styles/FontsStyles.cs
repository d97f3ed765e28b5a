using Tizen.NUI;

namespace Oobe.Common.Styles
{
    /// <summary>
    /// Font weights of the views' texts, set through a label's or field's FontStyle map.
    /// </summary>
    public static class FontsStyles
    {
        /// <summary>
        /// Adds the regular weight to the map and returns the same map.
        /// </summary>
        public static PropertyMap AddRegularFontStyle(PropertyMap map)
        {
            return AddWeight(map, "regular");
        }

        /// <summary>
        /// Adds the light weight to the map and returns the same map.
        /// </summary>
        public static PropertyMap AddLightFontStyle(PropertyMap map)
        {
            return AddWeight(map, "light");
        }

        private static PropertyMap AddWeight(PropertyMap map, string weight)
        {
            map.Add("weight", new PropertyValue(weight));
            return map;
        }
    }
}
