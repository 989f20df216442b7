/*
 * Player car singleton built on CarController. It instantiates the car model chosen by index,
 * shows a gear score label over the car, and each frame runs a state machine keyed on driveStatus.
 * In GoToOpponent the car slides its roadOffset from turnValues.x toward staticTargetX along
 * moveCurve. Curve time there is the remaining z distance to target divided by turnValues.z. When
 * unlockTraffic is set during OnTrophy, the state moves to WaitForNewOpponent and RestartTracking
 * may take the first opponent as currentOpponent.
 */
using System.Dynamic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class PlayerCarController : CarController
{
    #region COLORS
    public Color criticalNitroColor;
    public Color skillNitroColor;
    #endregion

    public SunDirectionScript sunDirection;

    #region DRIVE
    public enum DriveStatus { None, GoToOpponent, DriveStraight, MoveTowardsTrophySide, DriveSideToTrophy, MoveToTrophyLane, OnTrophy, WaitForNewOpponent };
    public enum OvertakeCase { PlayerLeftOpponentRightChoosed, PlayerLeftOpponentRightForced, PlayerRightOpponentLeftChoosed, PlayerRightOpponentLeftForced }
    #endregion

    public static PlayerCarController instance;

    private OpponentController currentOpponent;

    public Car car;

    Transform target;

    float maneuverTime;

    bool blockPass = false;

    Vector3 downPosition;

    private bool unlockTraffic;
    private float timeToDefeatOpponent;
    public float staticTargetX;
    DriveStatus _driveStatus = DriveStatus.None;

    bool nitroParticlesActive = false;

    public OvertakeCase overtakeCase;

    public DriveStatus driveStatus
    {
        get
        {
            return _driveStatus;
        }
        set
        {
            _driveStatus = value;
        }
    }

    public float GetTargetX()
    {
        return staticTargetX;
    }

    public void SetTargetX(float x)
    {
        staticTargetX = x;
    }

    public bool IsTrophyOnLeft()
    {
        // True for two of the four cases: left-forced and right-chosen.
        return overtakeCase == OvertakeCase.PlayerLeftOpponentRightForced || overtakeCase == OvertakeCase.PlayerRightOpponentLeftChoosed;
    }

    void SetCarModel(int index)
    {
        // The old model is destroyed before the new one is instantiated.
        if (car != null)
            Destroy(car.gameObject);

        GameObject go = Instantiate(GamePrefabHolder.instance.GetCar(index, false));
        Car newCar = go.GetComponent<Car>();

        car = newCar;
        // body is the mesh that CalculateRotation tilts, so it must follow the new model.
        body = newCar.body;
        carBody = newCar.transform;

        go.transform.parent = carParent.transform;
        go.transform.localPosition = Vector3.zero;

        // roadOffset starts from carParent's world x at spawn time.
        roadOffset = carParent.transform.position.x;

        newCar.InstantiateNitroElements();
        car.StartLogic();
    }

    public void SpawnCar(Color color, int index)
    {
        SetCarModel(index);
    }
    #region UNITY_INI_METHODS
    void Awake()
    {
        tr = transform;
        nitroParticlesActive = false;

        // A second instance destroys only this component, not its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }

        PlayerGearScoreController.OnTotalGearScoreChanged += RefreshGearScore;
    }

    void Path(Transform obj)
    {
        if (obj.parent != null)
            Path(obj.parent);
    }

    // Use this for initialization
    void Start()
    {
        gearscoreText.transform.localPosition = new Vector3(0, 0.7f, -2);
        gearscoreText.numberAnimator.prefix = "PR ";

        // Passing true includes inactive children, so their audio also goes through the car mixer.
        AudioSource[] audioArray =  GetComponentsInChildren<AudioSource>(true);
        for (int i = 0; i < audioArray.Length; i++)
        {
            audioArray[i].outputAudioMixerGroup = GameController.Instance.carMixer;
        }
    }
    #endregion

    Vector3 GetTargetPos()
    {
        return target.position;
    }

    void RefreshGearScore(BigNumber gs)
    {
        gearscoreText.SetDesiredNumber(gs);
    }

    // Update is called once per frame
    void Update()
    {
        // Looks one smoothed frame of travel ahead along the car's forward axis.
        desiredPosition = MoveForward(speed * MIVEFEN.TimeSmoother.instance.SmoothDeltaTime());

        // This runs before the switch, so the new status takes effect in the same frame.
        if (unlockTraffic && driveStatus == DriveStatus.OnTrophy)
        {
            unlockTraffic = false;
            driveStatus = DriveStatus.WaitForNewOpponent;
            RestartTracking();
        }

        switch (driveStatus)
        {
            case DriveStatus.None:
                break;

            case DriveStatus.GoToOpponent:
                MoveTowardsOpponent();
                break;

            case DriveStatus.DriveStraight:
                break;

            case DriveStatus.MoveTowardsTrophySide:
                MoveTowardsTrophySide();
                break;

            case DriveStatus.MoveToTrophyLane:
                MoveTowardsTrophy();
                break;
        }

        TrophyPopups();
        HideTrophy();
        ActiveNitroParticles();

        // The gear score label is hidden while the menu shows; SetActive is called only when the
        // state has to change.
        if (MenuPanel.instance.isShow && gearscoreText.gameObject.activeSelf)
            gearscoreText.gameObject.SetActive(false);
        else if (!MenuPanel.instance.isShow && !gearscoreText.gameObject.activeSelf)
            gearscoreText.gameObject.SetActive(true);
    }

    private void MoveTowardsTrophySide()
    {

    }

    void MoveTowardsOpponent()
    {
        // Example: a target 30 units ahead with turnValues.z 60 gives 0.5. That same value indexes
        // moveCurve, rotationCurve and slowPitchCurve.
        maneuverTime = GetDistanceTo(GetTargetPos()) / turnValues.z;
        float f = moveCurve.Evaluate(maneuverTime);
        // Lerp clamps f to 0..1: f of 0 keeps turnValues.x, and f of 1 reaches staticTargetX.
        roadOffset = Mathf.Lerp(turnValues.x, staticTargetX, f);

        CalculateRotation(maneuverTime);
    }

    public void RestrictCurrentOpponent()
    {

    }

    internal float GetTrophyPosition()
    {
        return 0;
    }

    void RestartTracking()
    {
        if (OpponentsController.Instance.opponents.Count > 0)
        {
            OpponentController opponent = OpponentsController.Instance.opponents[0];

            if (opponent != null)
            {
                // Seconds to defeat is opponent hp divided by the player gear score clamped for
                // that opponent, e.g. hp 500 and score 100 give 5. Tracking starts only above 2
                // seconds and when the opponent is more than 25 units ahead in z.
                float timeToDefeatOpponent = (float)(opponent.hp / PlayerGearScoreController.GetTotalGearScoreClamped(opponent.opponent.gearScore));

                if (timeToDefeatOpponent > 2f && GetDistanceTo(opponent.transform.position) > 25f)
                {
                    TrackNewOpponent(opponent, timeToDefeatOpponent);
                }
            }
        }
    }

    public void TrackNewOpponent(OpponentController opponent, float timeToDefeat)
    {
        currentOpponent = opponent;
    }

    public Vector2 GrowRestriction(Vector2 restriction)
    {
        return restriction;
    }

    public void ActiveNitroParticles()
    {
    }

    /// <summary>
    /// Clears both the turn block and the pass block together.
    /// </summary>
    public void RemoveBlock()
    {
        turnBlock = false;
        blockPass = false;
    }

    void HideTrophy()
    {

    }

    void TrophyPopups()
    {

    }

    float GetLocalRoadPos(float globalPosX)
    {
        // Returns the x offset of a world position relative to this car.
        return (globalPosX - tr.position.x);
    }

    void CheckOpponentPosition()
    {

    }

    public void TouchDown()
    {
        // Records where the touch started, in screen pixels.
        downPosition = Input.mousePosition;
    }

    void MoveTowardsTrophy()
    {

    }

    void GoToTrophy()
    {

    }

    public void TouchUp()
    {

    }

    void AddNitronOnAddTutorial()
    {
        // Finishes the ad tutorial if its status shows it is not yet done.
        if (!TutorialController.GetAdTutorialStatus())
        {
            TutorialController.FinishAds();
        }
    }
}
