/// <summary>
/// Tournament button states: inactive, join offered, or already joined.
/// </summary>
public enum TournamentButtonState {
    TournamentInactive,
    JoinToTournament,
    InTournament
}
