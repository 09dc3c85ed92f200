/// <summary>
/// The three themes, numbered as UIPanel's buttons and WorldCreator number them.
/// </summary>
public class ScenarioController {
    public enum Scenario {
        Farm = 0,
        Pirate = 1,
        Western = 2
    }
}
