/// <summary>
/// Scene ids whose member names match the names Scenes.Register gives the engine, with
/// HomePageScene as 0.
/// </summary>
public enum GameScene
{
	HomePageScene,
	PlayScene
}
