/// <summary>
/// The match of the normal and basket goal scenes.
/// </summary>
public class GameController : GameControllerBase {
}
