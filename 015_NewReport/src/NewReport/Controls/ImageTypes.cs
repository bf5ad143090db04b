/*
 * Defines the two kinds of image, infrared and photo, as an enum.
 */
using Valvobex.Cronos.Format.Interfaces;
using Valvobex.Cronos.Filter;


namespace NewReport.Controls
{
    public enum ImageTypes { IR, Photo }
}
