/*
 * Immutable event data carrying a material name and its emissivity value, both fixed at
 * construction and exposed through read-only properties.
 */
using System;
using System.Windows.Forms;
using ValvobexBSWObjects.Valvobex;

namespace FreePanoramaTool.GUI.UserControls
{
    public class EmissivitySelectedEventArgs : EventArgs
    {
        private readonly string _material;
        private readonly double _emissivity;

        /// <summary>
        /// Values are stored as given; no null or range check is applied to either argument.
        /// </summary>
        public EmissivitySelectedEventArgs(string material, double emissivity)
        {
            _material = material;
            _emissivity = emissivity;
        }

        public string Material
        {
            get { return _material; }
        }

        public double Emissivity
        {
            get { return _emissivity; }
        }
    }
}
