namespace TordeDor.Persistence
{
    using System;

    /// <summary>
    /// TordeDor fájlkezelési kivétel típusa.
    /// </summary>
    public class TordeDorDataException : Exception
    {
        /// <summary>
        /// TordeDor fájlkezelési kivétel példányosítása.
        /// </summary>
        public TordeDorDataException()
            : base()
        { }
    }
}
