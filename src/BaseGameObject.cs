/*
 * Sets up each obstacle from ObstacleType in Start by adding and filling NGUI scale, rotation or
 * position tweens. It then reacts to the single ball reached through BallControl.m_ballControl.
 * When the ball touches an obstacle that is not a black-hole type while moving, the hit is
 * reported through BeHit, the obstacle fades, and its collider turns off once the ball leaves.
 * Wires do the same through triggers and a sprite animation, and ice blocks need NeedDestoryNum
 * contacts. A contact or rest at zero ball velocity ends the attempt via BallDisappear, while
 * black-hole types only play a sound and a scale pulse. Hidden obstacles come back in Update when
 * BallControl raises ReCommand without success.
 */
using UnityEngine;

public class BaseGameObject : MonoBehaviour {

    //种类判断

    public enum Type
    {
        Common,
        Black,
        Rotated,
        Moved,
        BlackMoved,
        Wire,
        BlackRotated,
        MoveRotated,
        IceBlock
    }

    //积木本质属性
    public Type ObstacleType;

    //旋转属性--动态
    public Vector3 RotatedFrom;
    public Vector3 RotatedTo;
    public float RotateDuration;
    public UITweener.Style RotateLoop;

    //运动属性--动态
    public Vector3 Movedfrom;
    public Vector3 MovedTo;
    /// <summary>
    /// Ints assigned to a tween's float duration, so moves set here last whole seconds only.
    /// </summary>
    public int MovedDuration;
    public UITweener.Style MoveLoop;

    //移动旋转属性
    public Vector3 MRotatedFrom;
    public Vector3 MRotatedTo;
    public Vector3 RMovedfrom;
    public Vector3 RMovedTo;
    public float MRotateDuration;
    public float RMovedDuration;
    public UITweener.Style MRotateLoop;
    public UITweener.Style RMoveLoop;

    //黑洞运动属性
    public Vector3 BlackMovedfrom;
    public Vector3 BlackMovedTo;
    public int BlackMovedDuration;
    public UITweener.Style BlackMoveLoop;

    //黑洞旋转属性
    public Vector3 BlackRotatedfrom;
    public Vector3 BlackRotatedTo;
    public int BlackRotatedDuration;
    public UITweener.Style BlackRotatedLoop;

    //冰 需要点击N次
    public int NeedDestoryNum;
    /// <summary>
    /// Counts ball contacts on an ice block. It is reset in Start, on restore in Update, and when
    /// it reaches NeedDestoryNum on exit.
    /// </summary>
    public int IceDestoryNum;
	
    //标签
    private UILabel numLabel;

	void Start () {

        // Draws the obstacle's sprite on sorting order 1.
        GetComponent<SpriteRenderer>().sortingOrder = 1;
        
        


        // Every type except Black expects a TweenAlpha already on the object; it is played in
        // reverse to fade on a hit and forward again in ColliderOpen.
        if(!ObstacleType.Equals(Type.Black))
        {
            GetComponent<TweenAlpha>().enabled = true;
        }

        
        switch (ObstacleType)
        {
            //普通形态
            #region 普通形态
            case Type.Common:
                // A Common obstacle gets a disabled 0.4 s pulse to 1.2 times its scale, e.g. (1,
                // 1, 1) to (1.2, 1.2, 1.2), which is enabled on a hit.
                OldScale = transform.localScale;
                gameObject.AddComponent<TweenScale>();
                TweenScale ScaleAni = GetComponent<TweenScale>();
                ScaleAni.from = OldScale;
                ScaleAni.to = OldScale * 1.2f;
                ScaleAni.duration = 0.4f;
                ScaleAni.enabled = false;

                GetComponent<TweenAlpha>().duration = 0.4f;
                break;
            #endregion

            //旋转形态
            #region 旋转形态
            case Type.Rotated:
                gameObject.AddComponent<TweenRotation>();
                TweenRotation RotatedTween = GetComponent<TweenRotation>();
                RotatedTween.from = RotatedFrom;
                RotatedTween.to = RotatedTo;
                RotatedTween.duration = RotateDuration;
                RotatedTween.style = RotateLoop;
                break;
            #endregion

            //运动
            #region 运动
            case Type.Moved:
                gameObject.AddComponent<TweenPosition>();
                TweenPosition MovedTween = GetComponent<TweenPosition>();
                MovedTween.from = Movedfrom ;
                MovedTween.to = MovedTo;
                MovedTween.duration = MovedDuration;
                MovedTween.style = MoveLoop;
                break;
            #endregion

            //移动旋转
            #region 移动旋转
            case Type.MoveRotated:
                // MoveRotated combines one rotation tween and one position tween, filled from the
                // M and R field pairs.
                gameObject.AddComponent<TweenRotation>();
                TweenRotation MRotatedTween = GetComponent<TweenRotation>();
                MRotatedTween.from = MRotatedFrom;
                MRotatedTween.to = MRotatedTo;
                MRotatedTween.duration = MRotateDuration;
                MRotatedTween.style = MRotateLoop;

                gameObject.AddComponent<TweenPosition>();
                TweenPosition RMovedTween = GetComponent<TweenPosition>();
                RMovedTween.from = RMovedfrom;
                RMovedTween.to = RMovedTo;
                RMovedTween.duration = RMovedDuration;
                RMovedTween.style = RMoveLoop;
                break;
            #endregion

            //黑洞形态
            #region 黑洞
            case Type.Black:

                // Black-hole types keep their start scale so each bounce can restart the pulse
                // from it, and they expect a TweenScale already on the object.
                OldScale = transform.localScale;
                GetComponent<TweenScale>().enabled = false;
                break;
            #endregion

            //黑洞运动形态
            #region 黑洞运动
            case Type.BlackMoved:

                OldScale = transform.localScale;
                GetComponent<TweenScale>().enabled = false;

                gameObject.AddComponent<TweenPosition>();
                TweenPosition BlackMovedTween = GetComponent<TweenPosition>();
                BlackMovedTween.from = BlackMovedfrom;
                BlackMovedTween.to = BlackMovedTo;
                BlackMovedTween.duration = BlackMovedDuration;
                BlackMovedTween.style = BlackMoveLoop;
                break;
            #endregion

            //黑洞旋转形态
            #region 黑洞旋转
            case Type.BlackRotated:

                OldScale = transform.localScale;
                GetComponent<TweenScale>().enabled = false;

                gameObject.AddComponent<TweenRotation>();
                TweenRotation BlackRotatedTween = GetComponent<TweenRotation>();
                BlackRotatedTween.from = BlackRotatedfrom;
                BlackRotatedTween.to = BlackRotatedTo;
                BlackRotatedTween.duration = BlackRotatedDuration;
                BlackRotatedTween.style = BlackRotatedLoop;
                break;
            #endregion

            //电线
            #region 电线
            case Type.Wire:
                // The wire's child "Sprite" carries the hit animation and stays hidden until the
                // ball triggers it.
                WireAni = transform.FindChild("Sprite");
                WireAni.gameObject.SetActive(false);
                break;
            #endregion
            //冰块头
            case Type.IceBlock:

                IceDestoryNum = 0;
                break;
        }

        
	}

    //重新拿起小球时还原，电线动画结束后隐藏
    void Update()
    {
        // ReCommand is true from press until release and again after each result check, so a
        // hidden obstacle restores here unless the level was won.
        if (BallControl.m_ballControl.ReCommand && IsHide && !BallControl.m_ballControl.IsScuess)
        {
            ColliderOpen();
            IceDestoryNum = 0;
        }

        // Hides the wire animation once it has stopped playing.
        if (ObstacleType.Equals(Type.Wire) && !WireAni.GetComponent<UISpriteAnimation>().isPlaying && WireAni.gameObject.activeSelf)
        {
            WireAni.gameObject.SetActive(false);
        }
    }

    //碰撞后状态改变
    #region 状态改变
    void OnCollisionEnter2D()
    {
        if (!ObstacleType.Equals(Type.Black) && !ObstacleType.Equals(Type.BlackMoved) && !ObstacleType.Equals(Type.BlackRotated))
        {
            // Speed is read from the ball's Rigidbody2D, not from the collision; any non-zero x or
            // y counts as moving.
            if (Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.x) > 0 || Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.y) > 0)
            {

                // With NeedDestoryNum 3, the first two contacts return here and only the third is
                // reported as a hit.
                if (ObstacleType.Equals(Type.IceBlock))
                {
                    IceDestoryNum++;
                    if (IceDestoryNum < NeedDestoryNum)
                    {
                        return;
                    }
                }
                // Clearing IsHide marks a counted hit, so OnCollisionExit2D will turn the collider
                // off.
                IsHide = false;

                //小方块
                GetComponent<TweenAlpha>().PlayReverse();
                //小球
                BallControl.m_ballControl.BeHit();
                //声音
                SoundController.m_soundController.PlayTone(0);

                // Present for Common obstacles, which add it in Start.
                if (GetComponent<TweenScale>())
                {
                    GetComponent<TweenScale>().enabled = true;
                }
            }
            else
            {
                // A touch while the ball has no speed ends the attempt and keeps this obstacle
                // solid.
                BallControl.m_ballControl.BallDisappear();
                ColliderOpen();
            }


            
        }
        else
        {
            // Black-hole types restart their scale pulse from the saved scale on each bounce and
            // hide the guide.
            SoundController.m_soundController.PlayTone(1);

            transform.localScale = OldScale;
            GetComponent<TweenScale>().enabled = true;
            GetComponent<TweenScale>().ResetToBeginning();

            GetComponent<TweenScale>().PlayForward();

            BallControl.m_ballControl.NotShowLine();
            
        }

        
    }
    #endregion

    //陷阱验证
    #region 小球静止验证
    void OnCollisionStay2D()
    {
        // Ends the attempt whenever the ball sits on any obstacle with both velocity components
        // exactly zero.
        if (Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.x) == 0)
        {
            if (Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.y) == 0)
            {
                BallControl.m_ballControl.BallDisappear();
                ColliderOpen();
            }
        }
            
    }
    #endregion

    //出碰撞区域后
    #region 碰撞区域
    void OnCollisionExit2D()
    {
        #region 出发条件
        // The exit is ignored when the ball has stopped.
        if (Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.x) > 0 || Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.y) > 0)
        { }
        else
        {
            return;
        }
        #endregion

        if (!ObstacleType.Equals(Type.Black) && !ObstacleType.Equals(Type.BlackMoved) && !ObstacleType.Equals(Type.BlackRotated) && IsHide == false)
        {
            // IsHide lets Update restore this obstacle on the next press.
            IsHide = true;

            if (ObstacleType.Equals(Type.IceBlock))
            {
                if (IceDestoryNum < NeedDestoryNum)
                { 
                    return;
                }
                else
                {
                    // Resets the ice counter once the required contacts are reached, so the
                    // collider can turn off below.
                    IceDestoryNum = 0;
                }
            }

            // With its collider off, the obstacle no longer blocks the ball until ColliderOpen
            // runs.
            GetComponent<Collider2D>().enabled = false;

        }
    }

    #endregion

    //电线碰撞状态
    #region 碰撞器
    //电线碰撞状态
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (ObstacleType.Equals(Type.Wire))
        { 
            // A moving ball passing a wire counts a hit, hides the wire's own sprite and plays the
            // child animation.
            if (Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.x) > 0 || Mathf.Abs(BallControl.m_ballControl.Ball.GetComponent<Rigidbody2D>().velocity.y) > 0)
            {
                IsHide = false;

                WireAni.gameObject.SetActive(true);
                WireAni.GetComponent<UISpriteAnimation>().enabled = true;
                WireAni.GetComponent<UISpriteAnimation>().Play();

                //影藏此精灵
                GetComponent<SpriteRenderer>().enabled = false;
                //小球
                BallControl.m_ballControl.BeHit();
                //声音
                SoundController.m_soundController.PlayTone(2);
            }
        }
    }

    //第六关陷阱（机关）
    void OnTriggerExit2D(Collider2D collider)
    {
        // Leaving the wire turns its collider off and marks it hidden whatever the ball's speed.
        if (ObstacleType.Equals(Type.Wire))
        {
            GetComponent<Collider2D>().enabled = false;
            IsHide = true;
        }
    }
    #endregion

    #region 碰撞后参数状态还原
    //碰撞参数
    void ColliderOpen()
    {
        // Restores the collider and sprite, plays the alpha tween forward, and rewinds and
        // disables any scale tween.
        GetComponent<Collider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<TweenAlpha>().Play();

        if (GetComponent<TweenScale>())
        {
            GetComponent<TweenScale>().ResetToBeginning();
            GetComponent<TweenScale>().enabled = false;
        }
    }
    #endregion
    //电线动画
    Transform WireAni;

    /// <summary>
    /// Set in Start for Common and black-hole types only.
    /// </summary>
    Vector3 OldScale;

    /// <summary>
    /// True once the obstacle has been passed and turned off; Update restores it only while this is
    /// set.
    /// </summary>
    bool IsHide;
}
