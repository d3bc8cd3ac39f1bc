namespace Seagull.Librarian.Core
{
    /// <summary>
    /// A workflow state a file revision can be in.
    /// </summary>
    public class FileState
    {
        public FileState(string name, int id, bool published, bool allowedOnCheckIn, bool defaultOnCheckIn, bool isInUse, int[] allowedPreviousStates)
        {
            Name = name;
            Id = id;
            Published = published;
            AllowedOnCheckIn = allowedOnCheckIn;
            DefaultOnCheckIn = defaultOnCheckIn;
            IsInUse = isInUse;
            AllowedPreviousStates = allowedPreviousStates ?? new int[0];
        }

        public string Name { get; private set; }
        public int Id { get; private set; }
        public bool Published { get; private set; }
        public bool AllowedOnCheckIn { get; private set; }
        public bool DefaultOnCheckIn { get; private set; }
        public bool IsInUse { get; private set; }
        public int[] AllowedPreviousStates { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
