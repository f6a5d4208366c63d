/*
 * Adds the HUD, reward animations, skin panel and road setup to the spline controller.
 * PrepareGameSprites builds and shows the circular road, then sets up the first views from the 20,
 * 120 and 10 fields. Play shows the HUD and turns on the player's gravity, and PreparePlayer swaps
 * the ball for a copy of a skin prefab.
 */
using UnityEngine;

public class MainGameController : CurvyMainGameController
{
    public static new MainGameController Instance { get { return (MainGameController)GameController.Instance; } }

    public GameHUD gameHUD;
    public MoneyAdditionAnim moneyAdditionAnim;
    public ScoreAdditionAnim scoreAdditionAnim;
    public SkinPanel skinPanel;

    [SerializeField] private CurvyPointGenerator roadGenerator;
    [SerializeField] private RoadConfig roadConfig;
    [SerializeField] private float initViewsStart = 20;
    [SerializeField] private float initViewsEnd = 120;
    [SerializeField] private int initViewsSteps = 10;

    public void PrepareGameSprites()
    {
        roadGenerator.SetRoadMaterial(roadConfig.roadMaterial);
        roadGenerator.GenerateCircleRoad();
        roadGenerator.ShowRoad();
        viewsGeneratorManager.InitGeneratePosition(initViewsStart, initViewsEnd, initViewsSteps, 0);
    }

    public void Play()
    {
        gameHUD.gameObject.SetActive(true);
        player.GetComponent<Rigidbody>().useGravity = true;
    }

    public void PreparePlayer(GameObject prefab)
    {
        // The copy goes under the spline controller at the old ball's local position, and Destroy
        // removes the old ball only at the end of the frame.
        GameObject newPlayer = Instantiate(prefab, playerSplineController.transform);
        newPlayer.transform.localPosition = player.transform.localPosition;
        Destroy(player.gameObject);
        player = newPlayer.GetComponent<PlayerBase>();
        newPlayer.SetActive(true);
        newPlayer.BroadcastMessage("OnSpawn", SendMessageOptions.DontRequireReceiver);
    }

    public override void GameOver()
    {
        base.GameOver();
        // The saved best only ever rises.
        if (gameHUD.Score > PlayerWarehouse.BestScoreRecord)
        {
            PlayerWarehouse.BestScoreRecord = gameHUD.Score;
        }
    }
}
