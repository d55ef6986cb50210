/*
 * Runs one slingshot-style ball from the left mouse button. Update handles the button in three
 * stages. A press moves the ball under the pointer and resets the hit state. Dragging moves a hint
 * ball, and RotateTo aims the ball and a guide grid toward it. Releasing pushes the ball along its
 * up axis with BallPower. Obstacles report hits through BeHit and dead stops through
 * BallDisappear, reaching this component by the static m_ballControl. Once hasDestoryNum meets
 * LevelManager.LevelNeedDestoryNum, Update waits about a second, then sets CheckResult. That makes
 * CheckTheResult run after a delay and call ClearBoard at most once per attempt, guarded by
 * IsScuess.
 */
using UnityEngine;

public class BallControl : MonoBehaviour {

    /// <summary>
    /// Set in Start. Every BaseGameObject reads the ball, ReCommand and IsScuess through this and
    /// calls BeHit and BallDisappear on it, so an instance of this component must exist in the
    /// scene.
    /// </summary>
    public static BallControl m_ballControl;

    //小球
    public GameObject Ball;
    //提示小球
    public GameObject Ball1;

    //power
    public float BallPower;


    /// <summary>
    /// Taken from Ball in Start. It is enabled only when a "BlackHole" trigger is entered, and
    /// disabled again on press, in BallOut and in BallDisappear.
    /// </summary>
    private SpringJoint2D spring;

    private bool RedLevel;                                                                     

    private float OffsetX;                                            

    private float OffSetY;

    //小球和手指距离
    private float BallDistance;

    //原始尺寸
    private Vector3 BallOldScale;

    //计时
    private float BallFlyTime;

    //关卡需要消除的数量
    public  int hasDestoryNum;
    //尝试
    public int TryNum;

    /// <summary>
    /// Counts presses alongside TryNum; Update resets it to zero each time it reaches 5.
    /// </summary>
    public int TryNumAdd;

    //失败次数
    public int FailNum;

    //是否开始计算
    [HideInInspector]
    public bool CheckResult;

    //是否过关成功
    public bool IsScuess;

    //重复指令（在次拿起小球时）
    [HideInInspector]
    public bool ReCommand;

    //更换模式的产卵有多少把了
    [HideInInspector]
    public int ChangeModeLevelNum;

    //广告动画
    public GameObject BannerSet;

    //提示线
    public Transform Points;

    //进入的虫洞
    public Collider2D BlackHoleIn;

	// Use this for initialization
	void Start () {
        m_ballControl = this;

        CheckResult = false;
        ReCommand = false;
        IsScuess = false;
        hasDestoryNum = 0;
        TryNum = 0;
        TryNumAdd = 0;
        FailNum = 0;

        // Parks the ball far away at (1000, 1000) until the first press; a too-short release and
        // BallDisappear use the same spot.
        Ball.transform.position = new Vector3(1000, 1000, 1);
        Points.gameObject.SetActive(false);

        // The hint ball is hidden by alpha rather than deactivated, so its transform can still be
        // moved and read while aiming.
        Ball1.GetComponent<UITexture>().alpha = 0;

        spring = Ball.GetComponent<SpringJoint2D>();
        // Captured once here. Press, BallOut and BallDisappear write it back to undo any scale
        // change made while the ball is in play.
        BallOldScale = Ball.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
        // TryNum rises on each press, so every third press turns on the help light animation and
        // restarts the count.
        if (TryNum == 3)
        {
            LevelManager.m_levelmanager.HelpLightAniOn();
            TryNum = 0;
        }

        if (TryNumAdd == 5)
        {
            print("guanggao~~~~~~~~~~");
            TryNumAdd = 0;
        }

        //对于自由模式 拖拽出现提示线时 ，效果消失
        #region 效果消失
        if (Ball.transform.position.Equals(Ball1.transform.position))
        {
            // Vector3.Equals compares components exactly, so the guide hides only when the hint
            // ball sits exactly on the ball. That happens right after a press, since both are then
            // placed from the same pointer position.
            NotShowLine();
        }
        #endregion

        #region 过关验证
        //计算结果
        if (CheckResult)
        { 
                // This runs every frame while CheckResult is true, so several delayed calls can
                // queue before the first clears the flag; IsScuess keeps ClearBoard from running
                // more than once.
                Invoke("CheckTheResult",0.2f);
        }
        #endregion

        #region 过关证明
        //出发了过关事件
        if (hasDestoryNum >= LevelManager.LevelNeedDestoryNum && hasDestoryNum > 0)
        {
            //UI的关闭
            if (SaveData.m_SaveData.GetChooseLevel() == 1 || SaveData.m_SaveData.GetChooseLevel() == 3)
            {
                // Levels 1 and 3 have help UI that is closed here and on press, and shown again on
                // release.
                LevelManager.m_levelmanager.CloseHelpAll();
            }
            //等一会引爆小球，再播放动画
            BallFlyTime += Time.deltaTime;
            // BallFlyTime grows only while the target is met; after one second, e.g. 60 frames of
            // about 0.0167 s, CheckResult is raised and the timer restarts. The hasDestoryNum > 0
            // test above keeps a target of 0 from counting as won.
            if (BallFlyTime >= 1)
            {
                CheckResult = true;
                BallFlyTime = 0;
            }


            // Returning here skips all press, drag and release handling for as long as
            // hasDestoryNum stays at or above the target.
            return;
        }
        #endregion

        #region 按了鼠标左键

        if (Input.GetMouseButtonDown(0))
        {
            print(PlayerPrefs.GetInt("TLPay"));

            #region 成就奖励
            //成就奖励
            if (SaveData.m_SaveData.GetChooseLevel() >= 10 && PlayerPrefs.GetInt("TLPay") < 30)
            {
                print(PlayerPrefs.GetInt("TLPay"));
                // PlayerPrefs.GetInt yields 0 for a missing key, so the current month and day are
                // stored only the first time.
                if (PlayerPrefs.GetInt("month") == 0)
                {
                    PlayerPrefs.SetInt("month", System.DateTime.Now.Month);
                    print (System.DateTime.Now.Month);
                }

                if (PlayerPrefs.GetInt("day") == 0)
                {
                    PlayerPrefs.SetInt("day", System.DateTime.Now.Day);
                    print(System.DateTime.Now.Day);
                }


                // Each listed level pays 5 into "TLPay" once, remembered by its "level_N" flag.
                // For example, at level 25 with TLPay 10 and level_25 unset, TLPay becomes 15 and
                // level_25 becomes 1, and later presses add nothing. The outer test only requires
                // TLPay below 30, so 28 can become 33.
                switch (SaveData.m_SaveData.GetChooseLevel())
                {
                    case 10:
                        print(PlayerPrefs.GetInt("level_10"));
                       if (PlayerPrefs.GetInt("level_10") == 0)
                       {
                           PlayerPrefs.SetInt("level_10", 1);
                           PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                       }
                       break;
                    case 15:
                        if (PlayerPrefs.GetInt("level_15") == 0)
                        {
                            PlayerPrefs.SetInt("level_15", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                            print(PlayerPrefs.GetInt("TLPay"));

                        }
                        break;
                    case 20:
                        if (PlayerPrefs.GetInt("level_20") == 0)
                        {
                            PlayerPrefs.SetInt("level_20", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 25:
                        if (PlayerPrefs.GetInt("level_25") == 0)
                        {
                            print("11111111111");
                            PlayerPrefs.SetInt("level_25", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 30:
                        if (PlayerPrefs.GetInt("level_30") == 0)
                        {
                            PlayerPrefs.SetInt("level_30", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 35:
                        if (PlayerPrefs.GetInt("level_35") == 0)
                        {
                            PlayerPrefs.SetInt("level_35", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 40:
                        if (PlayerPrefs.GetInt("level_40") == 0)
                        {
                            PlayerPrefs.SetInt("level_40", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 45:
                        if (PlayerPrefs.GetInt("level_45") == 0)
                        {
                            PlayerPrefs.SetInt("level_45", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 50:
                        if (PlayerPrefs.GetInt("level_50") == 0)
                        {
                            PlayerPrefs.SetInt("level_50", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 55:
                        if (PlayerPrefs.GetInt("level_55") == 0)
                        {
                            PlayerPrefs.SetInt("level_55", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 60:
                        if (PlayerPrefs.GetInt("level_60") == 0)
                        {
                            PlayerPrefs.SetInt("level_60", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 65:
                        if (PlayerPrefs.GetInt("level_65") == 0)
                        {
                            PlayerPrefs.SetInt("level_65", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 70:
                        if (PlayerPrefs.GetInt("level_70") == 0)
                        {
                            PlayerPrefs.SetInt("level_70", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 75:
                        if (PlayerPrefs.GetInt("level_75") == 0)
                        {
                            PlayerPrefs.SetInt("level_75", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 80:
                        if (PlayerPrefs.GetInt("level_80") == 0)
                        {
                            PlayerPrefs.SetInt("level_80", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 85:
                        if (PlayerPrefs.GetInt("level_85") == 0)
                        {
                            PlayerPrefs.SetInt("level_85", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 90:
                        if (PlayerPrefs.GetInt("level_90") == 0)
                        {
                            PlayerPrefs.SetInt("level_90", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 95:
                        if (PlayerPrefs.GetInt("level_95") == 0)
                        {
                            PlayerPrefs.SetInt("level_95", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 100:
                        if (PlayerPrefs.GetInt("level_100") == 0)
                        {
                            PlayerPrefs.SetInt("level_100", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 105:
                        if (PlayerPrefs.GetInt("level_105") == 0)
                        {
                            PlayerPrefs.SetInt("level_105", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 110:
                        if (PlayerPrefs.GetInt("level_110") == 0)
                        {
                            PlayerPrefs.SetInt("level_110", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 115:
                        if (PlayerPrefs.GetInt("level_115") == 0)
                        {
                            PlayerPrefs.SetInt("level_115", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                    case 120:
                        if (PlayerPrefs.GetInt("level_120") == 0)
                        {
                            PlayerPrefs.SetInt("level_120", 1);
                            PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay") + 5);
                        }
                        break;
                }
            }
            #endregion

            TryNum++;

            TryNumAdd++;
            FailNum++;

            // The trail stays off until the ball next touches a trigger or collider, where
            // OnTriggerEnter2D or OnCollisionEnter2D turns it back on.
            Ball.transform.FindChild("Particle System").gameObject.SetActive(false);

            SoundController.m_soundController.InitSound();
            // Stops the scale tween that a black-hole entry starts.
            GetComponent<TweenScale>().enabled = false;

            // Frees the ball from any black hole it was pulled into before it is moved.
            spring.enabled = false;
            // Clearing the counters starts a fresh attempt. ReCommand stays true until release,
            // and while it is true each hidden obstacle restores its collider in its own Update.
            hasDestoryNum = 0;
            CheckResult = false;
            IsScuess = false;
            ReCommand = true;



            Ball.transform.localScale = BallOldScale;
            Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            Vector3 MousePos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
            // The ball is placed at rest under the pointer; its z comes from ScreenToWorldPoint on
            // the UI camera.
            Ball.transform.position = MousePos;

            if (SaveData.m_SaveData.GetChooseLevel() == 1 || SaveData.m_SaveData.GetChooseLevel() == 3)
            {
                LevelManager.m_levelmanager.CloseHelpAll();
            }

        }
        #endregion

        #region 拖拽
        //拖拽
        if (Input.GetMouseButton(0))
        {
                //将不够的球值设置0 
                hasDestoryNum = 0;
                //提示小球显示
                Ball1.GetComponent<UITexture>().alpha = 1;
                Points.gameObject.SetActive(true);
                //坐标计算
                Vector3 MousePos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
                // The hint ball follows the pointer on every held frame. hasDestoryNum is zeroed
                // just above on each of those frames, so hits only count once the button is
                // released.
                Ball1.transform.position = MousePos;
                //小球朝向为提示小球朝向
                RotateTo();
        }
        #endregion

        #region 松开
        //松开
        if (Input.GetMouseButtonUp(0))
        {
            if (SaveData.m_SaveData.GetChooseLevel() == 1 || SaveData.m_SaveData.GetChooseLevel() == 3)
            {
                LevelManager.m_levelmanager.ShowHelpAll();
            }
            // BallDistance is the value from the last RotateTo; a drag shorter than 0.02 world
            // units hides the hint and guide and parks the ball away again.
            if (BallDistance < 0.02f)
            {
                Ball1.GetComponent<UITexture>().alpha = 0;
                NotShowLine();
                Ball.transform.position = new Vector3(1000, 1000, 1);
            }


            // Clearing ReCommand stops obstacles from restoring themselves during flight. The
            // launch force below follows Ball.transform.up, which RotateTo aimed at the hint ball.
            ReCommand = false;
            //提示小球影藏
            Ball1.GetComponent<UITexture>().alpha = 0;
            //发射
            
                Ball.GetComponent<Rigidbody2D>().AddForce(Ball.transform.up * BallPower);
            



            // Restarts the win-delay timer for the new shot.
            BallFlyTime = 0;
        }
        #endregion      
    }

    #region 小球相关
    //小球朝向提示小球
    private void RotateTo()
    {
        Vector3 HintPos = Ball1.transform.position;
        // FromToRotation turns the ball's up axis toward the hint ball, which is the direction the
        // release force uses.
        Ball.transform.rotation = Quaternion.FromToRotation(Vector2.up, HintPos - Ball.transform.position);
        // Planar distance with z ignored; a hint 3 right and 4 above the ball gives 5.
        BallDistance = Mathf.Sqrt((HintPos.x - Ball.transform.position.x) * (HintPos.x - Ball.transform.position.x) + (HintPos.y - Ball.transform.position.y) * (HintPos.y - Ball.transform.position.y));


        #region 提示线角度
        Points.position = Ball.transform.position;
        // The guide starts at the ball and is turned 180 degrees from it, so it points away from
        // the hint ball.
        Points.eulerAngles = new Vector3(Ball.transform.eulerAngles.x, Ball.transform.eulerAngles.y, Ball.transform.eulerAngles.z + 180);
        #endregion

        #region 提示线长度
        // Grid spacing grows with drag length; for example, a distance of 0.5 gives a cellHeight
        // of 22.5.
        Points.GetComponent<UIGrid>().cellHeight = 45 * BallDistance;
        Points.GetComponent<UIGrid>().enabled = true;
        #endregion

        #region 角度吸附
        float BallAngles = Ball.transform.localEulerAngles.z;


        // Maps the z angle from 0..360 to -180..180 before snapping; 270 becomes -90.
        if (BallAngles > 180 && BallAngles < 360)
        {
            BallAngles -= 360;
        }

        // Within 3 degrees of right, left, up or down, the ball snaps to that axis and LineCorrect
        // moves the hint onto the same line. Horizontal snaps keep the ball's y, vertical snaps
        // keep its x.
        if (BallAngles > -93 && BallAngles < -87)
        {
            Ball.transform.rotation = Quaternion.FromToRotation(Vector2.up, new Vector3(90, 0f, 0f));
            LineCorrect(Ball1.transform.position.x,Ball.transform.position.y);
        }
        else
            if (BallAngles > 87 && BallAngles < 93)
            {
                Ball.transform.rotation = Quaternion.FromToRotation(Vector2.up, new Vector3(-90, 0f, 0f));
                LineCorrect(Ball1.transform.position.x, Ball.transform.position.y);
            }
            else
                if (BallAngles > -3 && BallAngles < 3)
                {
                    Ball.transform.rotation = Quaternion.FromToRotation(Vector2.up, new Vector3(0, 0f, 0f));
                    LineCorrect(Ball.transform.position.x, Ball1.transform.position.y);
                }
                    else
                    if ((BallAngles > 177 && BallAngles < 183) || (BallAngles > -183 && BallAngles < -177))
                    {
                        // An x rotation of 180 degrees turns the up axis to point straight down.
                        Ball.transform.rotation = Quaternion.Euler(180, 0, 0);
                        LineCorrect(Ball.transform.position.x, Ball1.transform.position.y);
                    }
        #endregion
    }



    /// <summary>
    /// 角度修正（角度纠正与坐标纠正）
    /// </summary>
    /// <param name="posX">X轴无需纠正为--提示小球的坐标</param>
    /// <param name="posY">Y周无需纠正为提示小球的坐标</param>
    private void LineCorrect(float posX,float posY)
    {
        // The hint keeps its own z. The guide is re-aimed because the snap just changed the ball's
        // rotation after RotateTo had already set it.
        Ball1.transform.position = new Vector3(posX,posY,Ball1.transform.position.z);
        Points.eulerAngles = new Vector3(Ball.transform.eulerAngles.x, 
            Ball.transform.eulerAngles.y, Ball.transform.eulerAngles.z + 180);
    }
    #endregion

    //进入碰撞区域
    void OnTriggerEnter2D(Collider2D collider)
    {

        // Any trigger contact turns the trail on and hides the guide.
        Ball.transform.FindChild("Particle System").gameObject.SetActive(true);
        NotShowLine();

        if(collider.tag.Equals("Limit"))
        {
            // A "Limit" trigger stops the ball and asks Update to schedule the result check.
            Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            CheckResult = true;
        }

        if (collider.tag.Equals("BlackHole"))
        {
            // The spring, with a 0.05 length and a frequency of 50, holds the ball tightly to the
            // hole's body while the scale tween plays. The collider is kept so BallOut can find
            // the exit.
            spring.connectedBody = collider.GetComponent<Rigidbody2D>();
            spring.enabled = true;


            spring.distance = 0.05f;
            spring.frequency = 50;

            GetComponent<TweenScale>().ResetToBeginning();
            GetComponent<TweenScale>().Play();

            BlackHoleIn = collider;
        }
    }
    //虫洞的出口位置
    public void BallOut()
    {
        // Releasing the spring lets the ball be moved to the exit.
        spring.enabled = false;

        // The exit is the "Out" child of the entered hole's parent.
        Transform OutTf = BlackHoleIn.transform.parent.FindChild("Out");
        Vector3 OutPos = OutTf.position;
        Quaternion OutRot = OutTf.rotation;
        Ball.transform.localScale = BallOldScale;
        Ball.transform.position = OutPos;
        // Setting z to Out's angle minus 180 makes the ball's up axis point opposite to Out's; for
        // example, Out at 90 gives -90.
        Ball.transform.rotation = Quaternion.Euler(0, 0, OutRot.eulerAngles.z - 180);
        Ball.transform.FindChild("Particle System").gameObject.SetActive(false);

        // Invoke finds ParticleOn by its name string, so renaming that method needs this string
        // changed too.
        Invoke("ParticleOn",0.05f);
        Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        // The ball is relaunched from rest with the same BallPower a release uses.
        Ball.GetComponent<Rigidbody2D>().AddForce(Ball.transform.up * BallPower);


    }

    void ParticleOn()
    {
        Ball.transform.FindChild("Particle System").gameObject.SetActive(true);
    }


    //失败小球消失
    public void BallDisappear()
    {
        // Obstacles call this when the ball touches or rests on them with zero velocity. The ball
        // is parked and CheckResult is raised, so CheckTheResult runs and sets ReCommand, which
        // restores hidden obstacles when the level is not won.
        spring.enabled = false;

        Ball.transform.position = new Vector3(1000, 1000, 1);
        Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

        Ball.transform.localScale = BallOldScale;

        CheckResult = true;
    }
    void OnTriggerStay2D(Collider2D collider)
    {
    }

    //重力下
    void OnCollisionEnter2D(Collision2D collsion)
    {

        Ball.transform.FindChild("Particle System").gameObject.SetActive(true);
    }

    //计算成功：验证设立的成功数是否和统计成功的数目相同
    #region 过关验证
    void CheckTheResult()
    {
        // ReCommand is raised on every check, won or not, so a failed attempt lets hidden
        // obstacles come back in their Update.
        ReCommand = true;
        // IsScuess is set on the first success, so ClearBoard is called at most once until the
        // next press clears it.
        if (hasDestoryNum >= LevelManager.LevelNeedDestoryNum && IsScuess == false)
        {
            print("scuess++++++++++");
            LevelManager.m_levelmanager.ClearBoard();
            IsScuess = true;

            

        }
        
        CheckResult = false;
    }
    #endregion

    #region 小球击中
    //小球击中
    public void BeHit()
    {
        NotShowLine();
        // Update compares this count with LevelManager.LevelNeedDestoryNum to decide a win.
        hasDestoryNum++;
    }
    #endregion

    #region 反射线
    //不显示辅助线
    public void NotShowLine()
    {
        Points.gameObject.SetActive(false);
    }
    #endregion

}
