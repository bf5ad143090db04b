namespace VALVOBEX.License
{
    /// <summary> Encapsulates information about licensing of the application. </summary>
    public interface IProtector
    {
        string DisplayName { get; }

        int LicenseLevel { get; }

        int RemainingDays { get; }

        bool IsDemo { get; }

        /// <summary>
        /// Resets the licence state reported by the other members of this interface.
        /// </summary>
        void ResetProtector();
    }
}
