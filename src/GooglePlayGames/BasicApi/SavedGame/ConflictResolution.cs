namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// A ConflictCallback receives this resolver alongside both conflicting versions and their
    /// bytes.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// This picks one version by its metadata alone and supplies no metadata update or new
        /// bytes.
        /// </summary>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
        /// <summary>
        /// Besides the chosen metadata, this also takes a metadata update and a replacement byte
        /// array for the saved data.
        /// </summary>
        void ResolveConflict(ISavedGameMetadata chosenMetadata, SavedGameMetadataUpdate metadataUpdate, byte[] updatedData);
    }

    /// <summary>
    /// The different strategies supported for conflict resolution.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Between the conflicting metadata, choose the one with the longest playtime.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Between the conflicting metadata, choose the one that was passed in as the
        /// original version.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Between the conflicting metadata, choose the one that was passed in as the
        /// unmerged version.
        /// </summary>
        UseUnmerged = 2,

        /// <summary>
        /// Allow the user to choose manually which is the metadata to use.
        /// </summary>
        UseManual = 3,

        /// <summary>
        /// Use the cloud saved data which experienced the most lastKnownGood events.
        /// The following logic is used for resolution:
        /// 1. If LastKnownGood counts differ, the higher number is preferable.
        /// 2. If LastKnownGood counts match, then Play time is used to break the conflict.
        /// </summary>
        UseLastKnownGood = 4,

        /// <summary>
        /// Use the cloud saved data which was most recently saved. The cloud data must contain
        /// LastKnownGood state.
        /// The most recently saved state is determined by comparing the save timestamps.
        /// </summary>
        UseMostRecentlySaved = 5,
    }

    /// <summary>
    /// A callback that will be called when a conflict resolution is to be resolved.
    /// </summary>
    public delegate void ConflictCallback(
            IConflictResolver resolver,
            ISavedGameMetadata original, byte[] originalData,
            ISavedGameMetadata unmerged, byte[] unmergedData);
}
