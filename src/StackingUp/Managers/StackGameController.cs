/*
 * Runs one round of a stacking game, from the base slab to game over, revive and restart. Start
 * wires the manager singletons, loads the user and skin data, builds the object pools and calls
 * ResetGame. ResetGame lays down the base and schedules StartGame, which spawns the first moving
 * slab. Each Playing frame, Update moves the slab back and forth, then freezes it on a tap or an
 * automatic perfect match. A perfect freeze can regrow the footprint from a LIFO of earlier
 * footprints, a partial one slices off a falling fragment, and a miss goes to the revive check or
 * GameOver. All of these steps share lastStackRect, baseStackScale and the list of stack
 * controllers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WFramework;
using StackingUp.Modules;
using WFramework.Managers;
using WFramework.Tools;

using PathologicalGames;
using DG.Tweening;

using Tweening;

using welvabex;

using Debug = UnityEngine.Debug;
using Rect = UnityEngine.Rect;

namespace StackingUp.Managers
{
    /// <summary>
    /// Stacking up 游戏场景主控脚本
    /// </summary>
    public class StackGameController : WMonoSingleton<StackGameController>
    {
        /// <summary>
        /// Manager references, all filled in OnSingletonInit from their singleton instances before
        /// anything else in Start reads them.
        /// </summary>
        public GlobalManager globalManager;
        private ResourcesManager resManager;
        public DataManager dataManager;
        private GameController gameCtrl;
        private CameraController camCtrl;
        private MatColorManager colorManager;
        private SoundManager soundManager;

        /// <summary>
        /// Found by GameObject name in Start; supplies score, guide, pause, revive and game-over UI
        /// as well as the background gradient controller.
        /// </summary>
        private StackMainUI stackUiScript;
        /// <summary>
        /// Taken lazily from stackUiScript the first time ResetGame runs, so SpawnStack and
        /// GetGradientUpdateStatus rely on ResetGame having run first.
        /// </summary>
        private BgGradientCtrl bgGradientCtrl;

        // 当前使用中的皮肤数据，这里会用来初始化一些游戏数据
        private SkinData currentSkinData = null;

        // 皮肤数据的列表
        private List<SkinData> currentSkinDataList = null;

        // 当戳出底座的时候会激活collider，让StackController之类的脚本回收掉下去的方块
        private BoxCollider recycleCollider = null;

        // 当前正在下落的方块的控制脚本
        private StackController currentStackCtrl;

        // 累积的方块控制脚本
        private List<StackController> stackCtrlList;

        // 被切掉的方块的rect数据，存放在一个FILO的stack里面供游戏使用
        private Stack<Rect> cutStackRects;

        // 游戏开始后叠了几层
        private int stackFloors;

        // 用于衡量游戏持续的时间（著重体现用户阅读文本时间），上报到服务器
        private float playDuration;

        /// <summary>
        /// Footprint of the top frozen slab on the ground plane: Rect x maps to world x and Rect y
        /// maps to world z. Each freeze compares the moving slab against it.
        /// </summary>
        private Rect lastStackRect;
        /// <summary>
        /// Footprint of the base slab, 3x3 centred on the origin. Revive restores the tower to this
        /// footprint.
        /// </summary>
        private Rect baseStackRect;
        /// <summary>
        /// Size given to the next spawned slab. x and z shrink or regrow with the footprint, while
        /// y (0.5) is the slab thickness and also the height step between floors.
        /// </summary>
        private Vector3 baseStackScale;

        // 一些持有物体
        private GameObject stackHolder = null, fragmentHolder = null;

        // Combo相关
        private int comboCount;

        /// <summary>
        /// Round score: +1 per sliced floor or +2×combo per perfect floor; converted to int for the
        /// UI, submission and analytics.
        /// </summary>
        private welvabex.EntryptInt currentScore = 0;

        /// <summary>
        /// Consecutive perfect freezes needed before each further perfect freeze speeds up movement
        /// and, if possible, regrows the footprint.
        /// </summary>
        private int maxComboForResize;

        /// <summary>
        /// Ends of the slab's back-and-forth path along the active axis; InitializeGamePlayData
        /// resets them to -4 and 4.
        /// </summary>
        private float startPosX = 4.0f, endPosX = -4.0f;
        /// <summary>
        /// currentMoveTime is the seconds for one pass between the ends, movedTime the seconds
        /// spent in the current pass, and the ratio multiplies currentMoveTime during a combo.
        /// </summary>
        private float currentMoveTime, currentMoveTimeAdjustRatio, movedTime;

        /// <summary>
        /// Thickness of the base slab, three times the 0.5 of the normal slabs.
        /// </summary>
        private float baseStackScaleY = 1.5f;

        /// <summary>
        /// moveAlongAxisZ flips after every successful freeze so slabs alternate between x and z
        /// travel; reverseMovement flips at each end of a pass.
        /// </summary>
        private bool moveAlongAxisZ, reverseMovement;

        // 每局可用复活的次数
        private int totalReviveTimes, currentReviveTimes;

        // 每次复活的价格
        private int currentRevivePrize;

        // Perfect freeze音效随机池的长度
        private int perfectSfxListLength;

        private bool perfectFreezed = false;

        /// <summary>
        /// Pass time restored to currentMoveTime after every slice; AdjustBaseMoveTime lowers it
        /// every fifth floor.
        /// </summary>
        public float BaseMoveTime { get; set; }
        /// <summary>
        /// Maximum centre distance, in world units, for a freeze to count as a perfect match.
        /// </summary>
        public float MatchPosErrorRange { get; set; }

        /// <summary>
        /// Best score string from the server user info, refreshed on every ResetGame, or null when
        /// there is no user info.
        /// </summary>
        public string LastHighestScore { get; set; }

        /// <summary>
        /// The list, the stack and the trigger collider are created here so they exist before Start
        /// calls ResetGame.
        /// </summary>
        private void Awake()
        {
            stackCtrlList = new List<StackController>();
            cutStackRects = new Stack<Rect>();
            InitializeRecycleCollider();
        }

        /// <summary>
        /// Order matters: the singletons must be set before user data is read, and the skin must be
        /// known before the pools are built, because the pool prefab path uses the skin ID.
        /// </summary>
        private void Start()
        {
            OnSingletonInit();

            stackUiScript = GameObject.Find("UI_StackingUp").GetComponent<StackMainUI>();

            InitializeUserData();
            InitializeSkinData();

            stackHolder = CreateHolder("StackHolder");
            fragmentHolder = CreateHolder("FragmentHolder");

            CreateObjectPools();
            ResetGame();

            // Banner ad request; the callback only logs, plus an analytics event when the ad
            // opened.
            LyAds.openAd("banner", (bool isSuccess) =>
            {
                Debug.Log("Stack_banner openAd invoked.");
                if (isSuccess == true)
                {
                    LyAnalytics.eventNum("stack_banner");
                }
            });
        }

        /// <summary>
        /// Caches every manager reference used by this controller; Start calls it explicitly before
        /// any other initialisation step.
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();

            globalManager = WSingleton<GlobalManager>.Instance;
            dataManager = WSingleton<DataManager>.Instance;
            resManager = WSingleton<ResourcesManager>.Instance;
            gameCtrl = WSingleton<GameController>.Instance;
            camCtrl = WMonoSingleton<CameraController>.Instance;
            colorManager = WSingleton<MatColorManager>.Instance;
            soundManager = WSingleton<SoundManager>.Instance;
        }

        private void InitializeRecycleCollider()
        {
            // A 50x50, 1-thick trigger box 20 units below this object; anything falling into it is
            // despawned in OnTriggerEnter, which keeps dropped slabs and fragments from piling up.
            recycleCollider = gameObject.AddComponent<BoxCollider>();
            recycleCollider.center = new Vector3(0f, -20f, 0f);
            recycleCollider.size = new Vector3(50f, 1f, 50f);
            recycleCollider.isTrigger = true;
        }

        private void InitializeUserData()
        {
            // The server score string overwrites the stored best score; int.Parse throws if that
            // string is not an integer.
            if (dataManager.UserInfo != null)
            {
                // 如果服务器有信息提供，则将highestScore更新为服务器上的参考值
                if (!string.IsNullOrEmpty(dataManager.UserInfo.score_all))
                {
                    dataManager.HighestScore_Stack = int.Parse(dataManager.UserInfo.score_all);
                }
            }
            else
            {
                Debug.LogWarning("Can't get userInfo. Won't update highest score from Server.");
            }
        }

        private void InitializeSkinData()
        {
            // The first skin whose ID equals the saved current skin ID wins; if none matches,
            // currentSkinData stays null.
            currentSkinDataList = WSingleton<DataSetter>.Instance.skinDataList;
            for (int i = 0; i < currentSkinDataList.Count; i++)
            {
                if (currentSkinDataList[i].skinID == dataManager.GameData.currentSkinID)
                {
                    currentSkinData = currentSkinDataList[i];
                    break;
                }
            }
        }

        private void InitializeGamePlayData()
        {
            // Per-round reset that ResetGame calls after recycling all slabs, so the lists cleared
            // here no longer point at live objects.
            startPosX = -4.0f;
            endPosX = 4.0f;
            baseStackScaleY = 1.5f;

            baseStackScale = new Vector3(3.0f, 0.5f, 3.0f);

            BaseMoveTime = WSingleton<DataSetter>.Instance.baseMoveTime;
            currentMoveTime = BaseMoveTime;
            currentMoveTimeAdjustRatio = WSingleton<DataSetter>.Instance.currentMoveTimeAdjustRatio;
            MatchPosErrorRange = WSingleton<DataSetter>.Instance.matchPosErrorRange;
            maxComboForResize = WSingleton<DataSetter>.Instance.maxComboForResize;

            moveAlongAxisZ = false;
            reverseMovement = false;
            stackFloors = 0;

            stackCtrlList.Clear();
            cutStackRects.Clear();
            currentStackCtrl = null;

            comboCount = 0;

            currentScore = 0;

            // One revive is available per entry in the price array, and the entry used is picked
            // by how many revives are already spent.
            totalReviveTimes = WSingleton<DataSetter>.Instance.reviveDiamondPrize_StackingUp.Length;
            currentReviveTimes = totalReviveTimes;

            // Get Perfect freeze随机池的长度
            perfectSfxListLength = soundManager.GetClipListLength(SoundManager.Clips_StackingUp.PerfectFreeze.ToString());
        }

        /// <summary>
        /// 创建一个空白的GameObject作为其他物体的父节点（持有物体，起到整理层级的作用，同时方便整体位移）
        /// </summary>
        private GameObject CreateHolder(string name)
        {
            // Creates an empty root at the origin; slabs and fragments are parented under these
            // two holders so they can be enabled, blasted or recycled as groups.
            return new GameObject()
            {
                transform =
                {
                    position = Vector3.zero, rotation = Quaternion.identity
                },
                name = name
            };
        }

        /// <summary>
        /// 初始化最底下的那一片，作为游戏启动的基础条件
        /// </summary>
        private void InitializeBaseStack()
        {
            // A 3x3 rect centred on zero spans -1.5 to 1.5 on both axes; this becomes both the
            // first lastStackRect and the revive target.
            lastStackRect = new Rect(0f, 0f, baseStackScale.x, baseStackScale.z);
            lastStackRect.center = Vector2.zero;
            baseStackRect = lastStackRect;

            GameObject stackItself;

            // The default skin uses the separate base prefab and colours the controller on its
            // first child, while other skins reuse their normal slab prefab for the base.
            if (currentSkinData.skinID == "Default")
            {
                stackItself = PoolManager.Pools["Stacks"].Spawn(StackType.Stack_Base.ToString(), Vector3.zero, Quaternion.identity, stackHolder.transform).gameObject;
                stackItself.transform.GetChild(0).GetComponent<StackController>().SetMatColor(colorManager.StackColor);
            }
            else
            {
                stackItself = PoolManager.Pools["Stacks"].Spawn("Stack_" + currentSkinData.skinID, Vector3.zero, Quaternion.identity, stackHolder.transform).gameObject;
            }

            currentStackCtrl = stackItself.GetComponent<StackController>();

            stackCtrlList.Add(currentStackCtrl);
            stackItself.name = "Stack_Base";

            currentStackCtrl.SetStackScale(new Vector3(baseStackScale.x, baseStackScaleY, baseStackScale.z));

            Rect uvRect = new Rect();

            if (currentSkinData.clipUV)
            {
                Debug.Log("BaseStackRect: xMin = " + baseStackRect.xMin + " xMax = " + baseStackRect.xMax + " yMin = " + baseStackRect.yMin + " yMax = " + baseStackRect.yMax);

                // UV clipping会把最底下的Rect直接截成0，0，这里改为截取原Rect的Position(1.5, 1.5)
                uvRect = baseStackRect;
                // Example: the base rect (-1.5, -1.5, 3, 3) is shifted to position (0, 0), so its
                // UV rect runs 0 to 3 on both axes. The same +1.5 shift is used for every UV rect
                // in this class.
                uvRect.position = new Vector2(uvRect.position.x + 1.5f, uvRect.position.y + 1.5f);

                Debug.Log("IntersectRect after Pos reset: xMin = " + uvRect.xMin + " xMax = " + uvRect.xMax + " yMin = " + uvRect.yMin + " yMax = " + uvRect.yMax);

                currentStackCtrl.SetUV(uvRect);
            }
            
            // The base spawns at y = -10 and is then sent to y = -(1.5·0.5 + 0.5·0.5) = -1.0,
            // which puts its top at -0.25, exactly where the bottom of the first slab spawned at y
            // = 0 with thickness 0.5 sits.
            stackItself.transform.position = new Vector3(0f, -10f, 0f);

            currentStackCtrl.SetMatColor(colorManager.StackColor);
            currentStackCtrl.Move(new Vector3(0f, -baseStackScaleY * 0.5f - baseStackScale.y * 0.5f, 0f));
        }

        private void OnTriggerEnter(Collider other)
        {
            // Fires for colliders entering the recycle trigger on this object and returns them to
            // the Stacks pool under the pool's own transform.
            PoolManager.Pools["Stacks"].Despawn(other.transform, PoolManager.Pools["Stacks"].transform);
        }

        private void Update()
        {
            // Nothing moves or counts outside the Playing state, so playDuration also stops while
            // paused, reviving or over.
            if (gameCtrl.CurGameState != GameController.GameState.Playing)
            {
                return;
            }

            // A tap, or an automatic perfect match when auto control is on, freezes the moving
            // slab this frame.
            if (IsTouchDown() || AutoDetectPerfectFreeze())
            {
                if (FreezeStack())
                {
                    reverseMovement = false;
                    moveAlongAxisZ = !moveAlongAxisZ;

                    // CountStackedFloors must run first: AdjustBaseMoveTime and SpawnStack read
                    // the new stackFloors for the speed step and the spawn height.
                    CountStackedFloors();

                    AdjustBaseMoveTime();
                    SpawnStack();
                    MoveUpCamera();

                    // Keeps about thirty slabs visible: when the list reaches 30 the slab 30 from
                    // the end is hidden (at 30 slabs that is index 0, the base). GameOver shows
                    // them all again.
                    if (stackCtrlList.Count >= 30)
                    {
                        stackCtrlList[stackCtrlList.Count - 30].gameObject.SetActive(false);
                    }

                    // With integer division this is true for scores of 50 and above, so unlock
                    // checks start only then.
                    if (currentScore / 50 > 0)
                    {
                        CheckSkinUnlock();
                    }
                }
                else
                {
                    // On a miss the moving slab falls and is removed from the list, so the last
                    // entry is again the top frozen slab that Revive resizes.
                    currentStackCtrl.Drop();
                    camCtrl.StopFollowTarget();
                    stackCtrlList.RemoveAt(stackCtrlList.Count - 1);

                    CheckRevive();
                }
            }

            // Checked again because CheckRevive may have left the Playing state this frame.
            if (gameCtrl.CurGameState == GameController.GameState.Playing)
            {
                StackMovement();
            }

            playDuration += Time.deltaTime;
        }

        /// <summary>
        /// 检查屏幕上是否有手指点击来放置方块
        /// </summary>
        private bool IsTouchDown()
        {
            // Only the first touch counts, and only on the frame it begins; touches are ignored
            // while the pause button reports a click.
            if (Input.touchCount > 0 && !stackUiScript.IsPauseClicked())
                return Input.GetTouch(0).phase == TouchPhase.Began;

            return false;
        }

        /// <summary>
        /// 控制方块在XZ平面上来回运动
        /// </summary>
        private void StackMovement()
        {
            // Ping-pong motion. Example: with currentMoveTime 1.5 and movedTime 0.75 the ratio is
            // 0.5, so the slab sits at 0 midway between -4 and 4. Once movedTime passes 1.5 the
            // ratio is clamped to 1, the direction flips and time restarts, and the overshoot is
            // dropped.
            movedTime += Time.smoothDeltaTime;
            float lerpRatio = movedTime / currentMoveTime;

            if (movedTime > currentMoveTime)
            {
                lerpRatio = 1.0f;
            }

            float movingPosX;

            if (!reverseMovement)
            {
                movingPosX = Mathf.Lerp(startPosX, endPosX, lerpRatio);
            }
            else
            {
                movingPosX = Mathf.Lerp(endPosX, startPosX, lerpRatio);
            }

            // On the x pass z is pinned to the top footprint's centre; on the z pass x is pinned
            // and the same -4 to 4 range is applied along z.
            if (!moveAlongAxisZ)
            {
                currentStackCtrl.transform.position = new Vector3(movingPosX, currentStackCtrl.transform.position.y, lastStackRect.center.y);
            }
            else
            {
                currentStackCtrl.transform.position = new Vector3(lastStackRect.center.x, currentStackCtrl.transform.position.y, movingPosX);
            }

            if (lerpRatio >= 1.0f)
            {
                reverseMovement = !reverseMovement;
                movedTime = 0.0f;
            }
        }

        /// <summary>
        /// 固定方块的位置，并做相应处理
        /// </summary>
        /// <returns></returns>
        private bool FreezeStack()
        {
            // Calculate rect from the coords calculated above using xMin, xMax, yMin, yMax
            Rect currentStackRect = new Rect(0f, 0f, baseStackScale.x, baseStackScale.z);
            // The moving slab's footprint uses baseStackScale for its size and the slab's current
            // position for its centre.
            currentStackRect.center = new Vector2(currentStackCtrl.transform.position.x, currentStackCtrl.transform.position.z);

            // Rect.Overlaps uses strict comparisons, so slabs that only touch at an edge count as
            // a miss.
            if (currentStackRect.Overlaps(lastStackRect))
            {
                // Example: with MatchPosErrorRange 0.1, centres 0.05 apart give a perfect freeze
                // and centres 0.2 apart give a slice.
                if (Vector2.Distance(currentStackRect.center, lastStackRect.center) < MatchPosErrorRange)
                {
                    PerfectFreeze();

                    Debug.Log("Perfect match!");
                    return true;
                }
                else
                {
                    SlicingFreeze(currentStackRect);

                    Debug.Log("Matched but not perfect.");
                    return true;
                }
            }
            else
            {
                Debug.Log("LOL, no match at all!");
                return false;
            }
        }

        /// <summary>
        /// 完全重叠放置方块
        /// </summary>
        private void PerfectFreeze()
        {
            // comboCount rises before the sound plays, so PlayPerfectFreezeSfx always sees at
            // least 1.
            comboCount++;

            PlayPerfectFreezeSfx();

            // Snaps the slab onto the centre of the top footprint, so small misses within the
            // error range leave no offset.
            currentStackCtrl.transform.position = new Vector3(lastStackRect.center.x, currentStackCtrl.transform.position.y, lastStackRect.center.y);

            PlayPerfectFreezeVfx();

            // From the threshold on, every further perfect freeze speeds up movement by the ratio,
            // even when there is no footprint left to regrow.
            if (comboCount >= maxComboForResize)
            {
                if (cutStackRects.Count > 0)
                {
                    // Pops the footprint saved by the most recent slice, so regrowth undoes slices
                    // in reverse order, one per perfect freeze.
                    Rect targetRect = cutStackRects.Pop();

                    Vector3 targetStackPos = new Vector3(targetRect.center.x, currentStackCtrl.transform.position.y, targetRect.center.y);
                    Vector3 targetStackScale = new Vector3(targetRect.width, currentStackCtrl.GetStackScale().y, targetRect.height);

                    Rect uvRect = new Rect();

                    // UV clipping，需要校正Rect的数值，否则会被从0，0开始截取
                    if (currentSkinData.clipUV)
                    {
                        Debug.Log("TargetStackRect: xMin = " + targetRect.xMin + " xMax = " + targetRect.xMax + " yMin = " + targetRect.yMin + " yMax = " + targetRect.yMax);

                        uvRect = targetRect;
                        uvRect.position = new Vector2(uvRect.position.x + 1.5f, uvRect.position.y + 1.5f);

                        Debug.Log("IntersectRect after Pos reset: xMin = " + uvRect.xMin + " xMax = " + uvRect.xMax + " yMin = " + uvRect.yMin + " yMax = " + uvRect.yMax);

                        currentStackCtrl.SetUV(uvRect);
                    }

                    currentStackCtrl.Resize(targetStackPos, targetStackScale);
                    lastStackRect = targetRect;
                    baseStackScale = targetStackScale;

                    // It's unnecessary to stack up extra stacks if they can be resized already
                    soundManager.PlaySfx(SoundManager.AudioSourceType.StackingUp_Scrape, SoundManager.Clips_StackingUp.BrickScrape.ToString());
                }

                // Compounds per perfect freeze: with a ratio of 0.9, a 1.5 s pass becomes 1.35 s
                // and then 1.215 s. A slice resets it to BaseMoveTime.
                currentMoveTime *= currentMoveTimeAdjustRatio;

                PlayComboVfx();

                Debug.Log("Resize and Vfx!");
            }
        }

        /// <summary>
        /// 部分重叠放置方块
        /// </summary>
        private void SlicingFreeze(Rect currentRect)
        {
            // Saves the pre-slice footprint for later regrowth, breaks the combo and restores the
            // base pass time before cutting.
            cutStackRects.Push(lastStackRect);
            comboCount = 0;    // Reset Perfect Match Count Display
            currentMoveTime = BaseMoveTime;    // Reset currentMoveTime to baseMoveTime

            // Play brick_slice_sfx
            soundManager.PlaySfx(SoundManager.AudioSourceType.StackingUp_Slice, SoundManager.Clips_StackingUp.BrickSlice.ToString());

            // Calculate intersection between CurrentStackRect & LastStackRect
            Rect intersectionRect = new Rect()
            {
                xMin = Mathf.Max(currentRect.xMin, lastStackRect.xMin),
                xMax = Mathf.Min(currentRect.xMax, lastStackRect.xMax),
                yMin = Mathf.Max(currentRect.yMin, lastStackRect.yMin),
                yMax = Mathf.Min(currentRect.yMax, lastStackRect.yMax)
            };

            // Example: last footprint -1.5 to 1.5 on x, slab centred at x = 1 spans -0.5 to 2.5;
            // the intersection is -0.5 to 1.5, width 2, centre 0.5. The slab is resized and moved
            // to that.
            Vector3 currentStackScale = currentStackCtrl.GetStackScale();

            currentStackCtrl.SetStackScale(new Vector3(intersectionRect.width, currentStackScale.y, intersectionRect.height));
            currentStackCtrl.transform.position = new Vector3(intersectionRect.center.x, currentStackCtrl.transform.position.y, intersectionRect.center.y);

            // Intersection得到的Rect不包含有效设备坐标XY值，因而这里使用zero以使其显示在原点上
            Rect remainRect = Rect.zero;

            // UV clipping，需要校正Rect的数值
            if (currentSkinData.clipUV)
            {
                Debug.Log("IntersectRect: xMin = " + intersectionRect.xMin + " xMax = " + intersectionRect.xMax + " yMin = " + intersectionRect.yMin + " yMax = " + intersectionRect.yMax);

                remainRect = intersectionRect;
                remainRect.position = new Vector2(remainRect.position.x + 1.5f, remainRect.position.y + 1.5f);

                Debug.Log("IntersectRect after Pos reset: xMin = " + remainRect.xMin + " xMax = " + remainRect.xMax + " yMin = " + remainRect.yMin + " yMax = " + remainRect.yMax);

                currentStackCtrl.SetUV(remainRect);
            }

            Vector3 extraStackPos = currentStackCtrl.transform.position;
            Vector3 fallingDirection = Vector3.zero;

            // Only the axis the slab moved along can have an overhang, because the other axis was
            // pinned to the last centre. In the example xMinOffset is 0 and xMaxOffset is |2.5 -
            // 1.5| = 1, so the fragment centre is x = (2.5 + 1.5)/2 = 2.0.
            float xMinOffset = Mathf.Abs(currentRect.xMin - intersectionRect.xMin);
            float xMaxOffset = Mathf.Abs(currentRect.xMax - intersectionRect.xMax);
            float yMinOffset = Mathf.Abs(currentRect.yMin - intersectionRect.yMin);
            float yMaxOffset = Mathf.Abs(currentRect.yMax - intersectionRect.yMax);

            // Overhang on x picks forward or back and overhang on z picks left or right; with
            // equal offsets the direction stays zero and the position stays at the slab's centre
            // on that axis.
            if (xMinOffset > xMaxOffset)
            {
                extraStackPos.x = (currentRect.xMin + intersectionRect.xMin) * 0.5f;
                fallingDirection = Vector3.forward;
            }
            else if (xMinOffset < xMaxOffset)
            {
                extraStackPos.x = (currentRect.xMax + intersectionRect.xMax) * 0.5f;
                fallingDirection = Vector3.back;
            }

            if (yMinOffset > yMaxOffset)
            {
                extraStackPos.z = (currentRect.yMin + intersectionRect.yMin) * 0.5f;
                fallingDirection = Vector3.left;
            }
            else if (yMinOffset < yMaxOffset)
            {
                extraStackPos.z = (currentRect.yMax + intersectionRect.yMax) * 0.5f;
                fallingDirection = Vector3.right;
            }

            // Calculate extra stack's size
            float extraStackSizeX = currentRect.width - intersectionRect.width;
            // The cut-off length is full width minus kept width, 3 - 2 = 1 in the example; at most
            // one of the two values is above zero.
            float extraStackSizeZ = currentRect.height - intersectionRect.height;

            // Freeze current Stack
            if (extraStackSizeX + extraStackSizeZ > 0.0f)
            {
                // Spawn extra stack
                GameObject stackItself = PoolManager.Pools["Stacks"].Spawn("Stack_" + currentSkinData.skinID, fragmentHolder.transform).gameObject;
                // A fragment is spawned only when something was cut; it is named after the current
                // depth of the saved-footprint stack.
                stackItself.name = "FragmentStack_" + cutStackRects.Count;
                StackController frgmCtrl = stackItself.GetComponent<StackController>();

                Vector3 frgmStackScale = Vector3.one;

                // The fragment takes the cut length on the moving axis and the kept length on the
                // other; if both were set, the z case would overwrite the x case.
                if (extraStackSizeX > 0.0f)
                {
                    frgmStackScale = new Vector3(extraStackSizeX, currentStackScale.y, intersectionRect.height);
                }

                if (extraStackSizeZ > 0.0f)
                {
                    frgmStackScale = new Vector3(intersectionRect.width, currentStackScale.y, extraStackSizeZ);
                }

                stackItself.transform.position = extraStackPos;
                frgmCtrl.SetStackScale(frgmStackScale);

                if (currentSkinData.clipUV)
                {
                    // 由于UV clip直接从左下角开始截取，因而需要计算展示错误的碎片区
                    Debug.Log("LastStackRect: xMin = " + lastStackRect.xMin + " xMax = " + lastStackRect.xMax + " yMin = " + lastStackRect.yMin + " yMax = " + lastStackRect.yMax);

                    // The fragment's UV rect is derived from the shifted last footprint and the
                    // shifted kept rect. Example: last 0 to 3 and kept 1 to 3 on x give 0 to 1 on
                    // x. On y both are 0 to 3 with equal centres, so the kept y range 0 to 3 is
                    // used.
                    Rect lastStackRectBak = lastStackRect;
                    lastStackRectBak.position = new Vector2(lastStackRectBak.position.x + 1.5f, lastStackRectBak.position.y + 1.5f);

                    Debug.Log("LastStackRect after Pos reset: xMin = " + lastStackRectBak.xMin + " xMax = " + lastStackRectBak.xMax + " yMin = " + lastStackRectBak.yMin + " yMax = " + lastStackRectBak.yMax);

                    // 初始化空Rect，用来储存下落碎片的Rect数据，以便后续进行UV Clip
                    Rect nonInterRect = Rect.zero;

                    // 分析xMin，xMax的关系，并得出下落块的实际尺寸
                    if (remainRect.xMin > lastStackRectBak.xMin)
                    {
                        nonInterRect.xMin = lastStackRectBak.xMin;
                        nonInterRect.xMax = remainRect.xMin;
                    }
                    else if (remainRect.xMax < lastStackRectBak.xMax)
                    {
                        nonInterRect.xMin = remainRect.xMax;
                        nonInterRect.xMax = lastStackRectBak.xMax;
                    }
                    else if (remainRect.center.x == lastStackRectBak.center.x)
                    {
                        nonInterRect.xMin = remainRect.xMin;
                        nonInterRect.xMax = remainRect.xMax;
                    }

                    // 分析yMin，yMax的关系，并得出下落块的实际尺寸
                    if (remainRect.yMin > lastStackRectBak.yMin)
                    {
                        nonInterRect.yMin = lastStackRectBak.yMin;
                        nonInterRect.yMax = remainRect.yMin;
                    }
                    else if (remainRect.yMax < lastStackRectBak.yMax)
                    {
                        nonInterRect.yMin = remainRect.yMax;
                        nonInterRect.yMax = lastStackRectBak.yMax;
                    }
                    else if (remainRect.center.y == lastStackRectBak.center.y)
                    {
                        nonInterRect.yMin = remainRect.yMin;
                        nonInterRect.yMax = remainRect.yMax;
                    }

                    frgmCtrl.SetUV(nonInterRect);
                    Debug.Log("NonIntersectRect: xMin = " + nonInterRect.xMin + " xMax = " + nonInterRect.xMax + " yMin = " + nonInterRect.yMin + " yMax = " + nonInterRect.yMax);
                }

                frgmCtrl.SetMatColor(colorManager.StackColor);
                // The fragment is coloured like the current slab and falls sideways until the
                // recycle trigger despawns it.
                frgmCtrl.Drop(fallingDirection);
            }

            // The kept rect becomes the new top footprint, and the next slab spawns with its width
            // and depth at the same thickness.
            lastStackRect = intersectionRect;
            baseStackScale = new Vector3(lastStackRect.width, baseStackScale.y, lastStackRect.height);
        }

        /// <summary>
        /// 播放重合时的音效，会带有连击特性
        /// </summary>
        private void PlayPerfectFreezeSfx()
        {
            // Pitch级数控制
            int clipIndex = (comboCount - 1) % perfectSfxListLength;

            // Volume级数控制
            int volumeRatio = (comboCount - 1) / perfectSfxListLength;
            // clipIndex cycles through the clip pool and volumeRatio rises once per full cycle,
            // capped at 3. With 8 clips, combo 1 plays clip 0 at factor 1, combo 9 plays clip 0 at
            // 2, and combo 25 or more plays at 2³ = 8.
            if (volumeRatio > 3)
            {
                volumeRatio = 3;
            }

            soundManager.PlaySfx(SoundManager.AudioSourceType.StackingUp_Freeze, SoundManager.Clips_StackingUp.PerfectFreeze.ToString(), clipIndex, Mathf.Pow(2, volumeRatio));
        }

        /// <summary>
        /// 播放重合时的视效
        /// </summary>
        private void PlayPerfectFreezeVfx()
        {
            // The effect is parented to the slab, set baseStackScale.y below its pivot and scaled
            // to 1.5 times the slab transform's local x and z scale.
            Transform matchEffect = PoolManager.Pools["Particles"].Spawn(ParticleType.MatchEffect.ToString(), currentStackCtrl.transform);
            matchEffect.localPosition = new Vector3(0f, -baseStackScale.y, 0f);
            matchEffect.localScale = new Vector3(currentStackCtrl.transform.localScale.x * 1.5f,
                currentStackCtrl.transform.localScale.z * 1.5f, matchEffect.transform.localScale.z);
        }

        /// <summary>
        /// 播放Combo时的视效
        /// </summary>
        private void PlayComboVfx()
        {
            // The effect sits one slab thickness above the slab, rotated 90° about x, at unit
            // scale.
            Transform comboEffect = PoolManager.Pools["Particles"].Spawn(ParticleType.ComboEffect.ToString(), currentStackCtrl.transform);
            comboEffect.localPosition = new Vector3(0f, baseStackScale.y, 0f);
            comboEffect.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
            comboEffect.localScale = Vector3.one;
        }

        /// <summary>
        /// 计算叠了几层
        /// </summary>
        private void CountStackedFloors()
        {
            // Scoring: a slice or plain freeze leaves comboCount at 0 and adds 1, while a perfect
            // freeze adds twice the combo, so combo 3 adds 6. The UI gets both the total and the
            // increment.
            stackFloors++;

            // 置0代表完美重合时重置了Combo，需调整加法公式
            int scoreToAdd = 1;
            if (comboCount == 0)
            {
                currentScore += scoreToAdd;
            }
            else
            {
                scoreToAdd = 2 * comboCount;
                currentScore += scoreToAdd;
            }

            stackUiScript.UpdateScore(currentScore.ToString(), scoreToAdd.ToString());

            // stackFloors is at least 1 after the increment, so the first freeze of an unguided
            // player marks the guide as passed and saves it.
            if (!dataManager.GameData.isGuidePass)
            {
                if (stackFloors > 0)
                {
                    dataManager.GameData.isGuidePass = true;
                    DataManager.SaveByJson();

                    stackUiScript.SetGuideTextActive(false);
                }
            }
        }

        /// <summary>
        /// 每5叠就提速一次
        /// </summary>
        private void AdjustBaseMoveTime()
        {
            // On every fifth floor the pass time drops by 0.05, with a floor per range. Below 100
            // floors, a value under 1.2 jumps to 1.4; up to 300 floors, under 0.8 jumps to 1.3;
            // beyond that, under 0.7 jumps to 1.3. The new value reaches currentMoveTime only at
            // the next slice.
            if (stackFloors % 5 == 0)
            {
                BaseMoveTime -= 0.05f;

                // 按照区间设置下限
                if (stackFloors < 100)
                {
                    if (BaseMoveTime < 1.2f)
                    {
                        BaseMoveTime = 1.4f;
                    }
                }
                else if (stackFloors < 300)
                {
                    if (BaseMoveTime < 0.8f)
                    {
                        BaseMoveTime = 1.3f;
                    }
                }
                else
                {
                    if (BaseMoveTime < 0.7f)
                    {
                        BaseMoveTime = 1.3f;
                    }
                }
            }
        }

        /// <summary>
        /// Spawns the next moving slab and makes it the current one; it needs lastStackRect and
        /// baseStackScale already updated by the freeze.
        /// </summary>
        private void SpawnStack()
        {
            // Height is thickness × floors, so floor 0 is at y = 0 and floor 4 at 0.5·4 = 2. The x
            // and z given here are overwritten by StackMovement on the next Playing frame.
            Vector3 spawnPos = new Vector3(startPosX, baseStackScale.y * stackFloors, 0f);

            GameObject stackItself = PoolManager.Pools["Stacks"].Spawn("Stack_" + currentSkinData.skinID, spawnPos, Quaternion.identity, stackHolder.transform).gameObject;
            currentStackCtrl = stackItself.GetComponent<StackController>();
            currentStackCtrl.SetStackScale(baseStackScale);

            // The new slab's UV rect follows the top footprint it was sized from, shifted by the
            // same +1.5.
            if (currentSkinData.clipUV)
            {
                Debug.Log("LastStackRect: xMin = " + lastStackRect.xMin + " xMax = " + lastStackRect.xMax + " yMin = " + lastStackRect.yMin + " yMax = " + lastStackRect.yMax);

                // UV clipping会把最底下的Rect直接截成0，0，因而这里改为截取原Rect的Position(1.5, 1.5)
                Rect uvRect = lastStackRect;
                uvRect.position = new Vector2(uvRect.position.x + 1.5f, uvRect.position.y + 1.5f);

                Debug.Log("IntersectRect after Pos reset: xMin = " + uvRect.xMin + " xMax = " + uvRect.xMax + " yMin = " + uvRect.yMin + " yMax = " + uvRect.yMax);

                currentStackCtrl.SetUV(uvRect);
            }

            stackCtrlList.Add(currentStackCtrl);
            stackItself.name = "Stack_" + (stackCtrlList.Count - 1);

            // Restarting the pass timer makes the new slab start from one end of the path.
            movedTime = 0f;

            bool colorGradient;
            // The flag reports whether the colour gradient advanced; only then, and only for
            // gradient-background skins, is the background recoloured.
            colorManager.ColorGradient(out colorGradient);
            currentStackCtrl.SetMatColor(colorManager.StackColor);

            if (colorGradient && currentSkinData.isBgGradient)
            {
                colorManager.SetBackgroundColor(false);
                print("11111111");
                bgGradientCtrl.ChangeColor(colorManager.BgTopColor, colorManager.BgBottomColor);
            }
        }

        private void MoveUpCamera()
        {
            // The camera starts following the moving slab from the fourth floor on.
            if (stackFloors > 3)
            {
                camCtrl.FollowTarget(currentStackCtrl.transform);
            }
        }

        private void CheckSkinUnlock()
        {
            for (int i = 0; i < currentSkinDataList.Count; i++)
            {
                Debug.Log("Checking unlock status of " + currentSkinDataList[i].skinID);
                // Skips unlocked skins and the default one; the dictionary indexer throws if a
                // skin ID is not a key.
                if (!dataManager.GameData.skinUnlockDict[currentSkinDataList[i].skinID] && currentSkinDataList[i].skinID != "Default")
                {
                    SkinData.SkinUnlockType skinUnlockType = currentSkinDataList[i].skinUnlockType;

                    switch (skinUnlockType)
                    {
                        case SkinData.SkinUnlockType.Score:
                            // A score-type skin unlocks when either the stored best or this
                            // round's score reaches its value; the unlock is saved right away and
                            // shown in the UI.
                            if (dataManager.HighestScore_Stack >= currentSkinDataList[i].unlockConditionValue ||
                                currentScore >= currentSkinDataList[i].unlockConditionValue)
                            {
                                dataManager.GameData.skinUnlockDict[currentSkinDataList[i].skinID] = true;
                                DataManager.SaveByJson();

                                stackUiScript.DisplaySkinUnlockUI(currentSkinDataList[i].skinID);
                                Debug.Log("Skin " + currentSkinDataList[i].skinID + " UNLOCKED!");
                            }
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    continue;
                }
            }
        }

        private void CheckRevive()
        {
            if (currentReviveTimes > 0)
            {
                // The price index counts revives already used: with three prices, the first revive
                // costs entry 0 and the second entry 1.
                currentRevivePrize = WSingleton<DataSetter>.Instance.reviveDiamondPrize_StackingUp[totalReviveTimes - currentReviveTimes];

                // A revive is offered if the balance covers the price or the named ad is ready.
                // The count drops when the offer is made, whether or not it is taken, and leaving
                // Playing stops Update until the UI resumes.
                if (GameRank.getSelfGoods(Tools.mode_id, 1001, 0) >= currentRevivePrize || LyAds.isAdReady("fail_swjm_vedio"))
                {
                    stackUiScript.EnableReviveUI(currentRevivePrize.ToString());
                    currentReviveTimes--;
                    gameCtrl.OnNormal(GameController.GamePlayMode.StackingUp);
                    Debug.Log("Revive checked, is able to revive!");
                }
                else
                {
                    GameOver();
                    Debug.Log("Revive checked, can't revive, insufficient Diamonds.");
                }
            }
            else
            {
                GameOver();
                Debug.Log("Revive checked, can't revive, ran out reviveTimes.");
            }
        }

        private void EnableAllStacks()
        {
            // Re-shows every slab and fragment, including those hidden by the thirty-slab limit in
            // Update.
            if (stackHolder.transform.childCount != 0)
            {
                for (int i = 0; i < stackHolder.transform.childCount; i++)
                {
                    stackHolder.transform.GetChild(i).gameObject.SetActive(true);
                }
            }

            if (fragmentHolder.transform.childCount != 0)
            {
                for (int i = 0; i < fragmentHolder.transform.childCount; i++)
                {
                    fragmentHolder.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// End-of-round explosion. It needs at least the base in the list and ends by scheduling
        /// ResetGame, which re-enables the recycle collider.
        /// </summary>
        public void BlowUpStacks()
        {
            // 首先干掉底面的判定（以防止向下爆炸的方块会被回收）
            recycleCollider.enabled = false;

            // 底座的下降距离太小，就直接下落个20米让GarbageCollection Box来回收它好了……
            stackCtrlList[0].Drop(-20f);

            // One random force for the whole round, with a random direction per piece whose upward
            // part grows with height: 40 floors give an up component of 40·0.25 = 10.
            float randomForce = UnityEngine.Random.Range(1000f, 10000f);

            for (int i = 1; i < stackCtrlList.Count; i++)
            {
                stackCtrlList[i].BlastAway(randomForce, new Vector3(UnityEngine.Random.Range(5f, 10f), stackFloors * 0.25f, UnityEngine.Random.Range(5f, 10f)));
            }

            for (int i = 0; i < fragmentHolder.transform.childCount; i++)
            {
                fragmentHolder.transform.GetChild(i).GetComponent<StackController>().BlastAway(randomForce, new Vector3(UnityEngine.Random.Range(5f, 10f), stackFloors * 0.25f, UnityEngine.Random.Range(5f, 10f)));
            }

            // ResetGame is invoked by name 1.5 s later, which recycles everything that was
            // blasted.
            Invoke("ResetGame", 1.5f);
        }

        private void RecycleAllStacks()
        {
            // 回收 Child 0 会变成-1报错，因为DESPAWN后Child会自动向后跳一位
            if (stackHolder.transform.childCount != 0)
            {
                while (stackHolder.transform.childCount != 0)
                {
                    // Each despawn reparents the slab under the pool, so the holder's childCount
                    // shrinks and child 0 is always the next one to take.
                    PoolManager.Pools["Stacks"].Despawn(stackHolder.transform.GetChild(0), PoolManager.Pools["Stacks"].transform);
                }
            }

            if (fragmentHolder.transform.childCount != 0)
            {
                while (fragmentHolder.transform.childCount != 0)
                {
                    PoolManager.Pools["Stacks"].Despawn(fragmentHolder.transform.GetChild(0), PoolManager.Pools["Stacks"].transform);
                }
            }
        }

        /// <summary>
        /// Only return codes 0, -1 and 1 are logged; any other code is ignored silently.
        /// </summary>
        private void SubmitUserScore(string score)
        {
            GameRank.submitRankScore(Tools.mode_id, score, (int retCode) =>
            {
                if (retCode == 0)
                {
                    Debug.Log("StackingUp: Submit score SUCCESS!");
                }
                else
                {
                    if (retCode == -1)
                    {
                        Debug.Log("StackingUp: Submit score NETWORK ERROR!");
                    }
                    else if (retCode == 1)
                    {
                        Debug.Log("StackingUp: Submit score SUBMIT RANK SCORE ERROR!");
                    }
                }
            }
            );
        }

        /// <summary>
        /// Requires pools named Stacks, Particles and UIObjects in the pool manager. The slab
        /// prefab is loaded by the path Stacks/Stack_&lt;skinID&gt;, so its name matches the names
        /// SpawnStack and SlicingFreeze spawn.
        /// </summary>
        private void CreateObjectPools()
        {
            // Preloads 50 slabs of the current skin, plus one base, 20 match effects, 5 combo
            // effects and 5 score texts.
            PrefabPool stackPrefabPool = new PrefabPool(resManager.CreateGameObject("Stacks/Stack_" + currentSkinData.skinID).transform)
            {
                preloadAmount = 50
            };
            PoolManager.Pools["Stacks"].CreatePrefabPool(stackPrefabPool);

            PrefabPool baseStackPrefabPool =
                new PrefabPool(resManager.CreateGameObject("Stacks/" + StackType.Stack_Base).transform)
                {
                    preloadAmount = 1
                };
            PoolManager.Pools["Stacks"].CreatePrefabPool(baseStackPrefabPool);

            PrefabPool matchEffectPrefabPool =
                new PrefabPool(
                    resManager.CreateParticleSystem(ParticleType.MatchEffect.ToString()).transform)
                {
                    preloadAmount = 20
                };
            PoolManager.Pools["Particles"].CreatePrefabPool(matchEffectPrefabPool);

            PrefabPool comboEffectPrefabPool = new PrefabPool(
                    resManager.CreateParticleSystem(ParticleType.ComboEffect.ToString()).transform)
            {
                preloadAmount = 5
            };
            PoolManager.Pools["Particles"].CreatePrefabPool(comboEffectPrefabPool);

            PrefabPool addScoreTextPrefabPool = new PrefabPool(
                    resManager.CreateUI(UIObjectType.AddScoreText.ToString(), GameController.GamePlayMode.StackingUp).transform)
            {
                preloadAmount = 5
            };
            PoolManager.Pools["UIObjects"].CreatePrefabPool(addScoreTextPrefabPool);
        }

        /// <summary>
        /// Called by name through Invoke from GameOver.
        /// </summary>
        private void DisplayGameOverUI()
        {
            stackUiScript.GameOver();
        }

        /// <summary>
        /// Converts the score field to int for callers.
        /// </summary>
        public int GetCurrentScore()
        {
            return (int)currentScore;
        }

        public void Revive()
        {
            // Paid revive: continues only if the goods spend succeeds; on failure a toast is shown
            // and the game stays out of Playing.
            if (GameRank.useSelfGoods(Tools.mode_id, 1001, currentRevivePrize, 0))
            {
                //继续堆积，
                gameCtrl.OnPlayGame(GameController.GamePlayMode.StackingUp);

                // Clearing the saved footprints means no later perfect freeze can regrow past the
                // restored base size.
                cutStackRects.Clear();

                // Exact Rect equality: the top slab is widened back to the base footprint only
                // when it differs from it.
                if (lastStackRect != baseStackRect)
                {
                    // After a miss, Update removed the fallen slab, so the last list entry is the
                    // top frozen slab.
                    currentStackCtrl = stackCtrlList[stackCtrlList.Count - 1];

                    // 修改尺寸，以底座的矩形为准
                    Rect tempRect = baseStackRect;

                    Vector3 targetStackPos = new Vector3(tempRect.center.x,
                        currentStackCtrl.transform.position.y, tempRect.center.y);
                    Vector3 targetStackScale = new Vector3(tempRect.width, currentStackCtrl.GetStackScale().y, tempRect.height);

                    Rect uvRect = new Rect();

                    // UV clipping，需要校正Rect的数值，否则会被从0，0开始截取
                    if (currentSkinData.clipUV)
                    {
                        Debug.Log("TargetStackRect: xMin = " + tempRect.xMin + " xMax = " + tempRect.xMax + " yMin = " + tempRect.yMin + " yMax = " + tempRect.yMax);

                        uvRect = tempRect;
                        uvRect.position = new Vector2(uvRect.position.x + 1.5f, uvRect.position.y + 1.5f);

                        Debug.Log("IntersectRect after Pos reset: xMin = " + uvRect.xMin + " xMax = " + uvRect.xMax + " yMin = " + uvRect.yMin + " yMax = " + uvRect.yMax);

                        currentStackCtrl.SetUV(uvRect);
                    }

                    currentStackCtrl.Resize(targetStackPos, targetStackScale);
                    
                    lastStackRect = tempRect;
                    baseStackScale = targetStackScale;

                    // It's unnecessary to stack up extra stacks if they can be resized already
                    soundManager.PlaySfx(SoundManager.AudioSourceType.StackingUp_Scrape, SoundManager.Clips_StackingUp.BrickScrape.ToString());
                }
                // The next slab spawns with the restored base footprint at the same floor height,
                // because stackFloors did not change on the miss.
                SpawnStack();
                stackUiScript.UpdateDiamondNum();
            }
            else
            {
                LyGames.showToast("钻石不足");
                return;
            }
        }

        /// <summary>
        /// Same restore-and-continue steps as Revive, but with no spend and no diamond UI refresh.
        /// </summary>
        public void VideoRevive()
        {
            //继续堆积，
            gameCtrl.OnPlayGame(GameController.GamePlayMode.StackingUp);

            cutStackRects.Clear();

            // Only the top frozen slab is resized; slabs further down keep their cut sizes.
            if (lastStackRect != baseStackRect)
            {
                currentStackCtrl = stackCtrlList[stackCtrlList.Count - 1];

                // 修改尺寸，以底座的矩形为准
                Rect tempRect = baseStackRect;

                Vector3 targetStackPos = new Vector3(tempRect.center.x,
                    currentStackCtrl.transform.position.y, tempRect.center.y);
                Vector3 targetStackScale = new Vector3(tempRect.width, currentStackCtrl.GetStackScale().y, tempRect.height);

                Rect uvRect = new Rect();

                // UV clipping，需要校正Rect的数值，否则会被从0，0开始截取
                if (currentSkinData.clipUV)
                {
                    Debug.Log("TargetStackRect: xMin = " + tempRect.xMin + " xMax = " + tempRect.xMax + " yMin = " + tempRect.yMin + " yMax = " + tempRect.yMax);

                    uvRect = tempRect;
                    uvRect.position = new Vector2(uvRect.position.x + 1.5f, uvRect.position.y + 1.5f);

                    Debug.Log("IntersectRect after Pos reset: xMin = " + uvRect.xMin + " xMax = " + uvRect.xMax + " yMin = " + uvRect.yMin + " yMax = " + uvRect.yMax);

                    currentStackCtrl.SetUV(uvRect);
                }

                currentStackCtrl.Resize(targetStackPos, targetStackScale);
                
                lastStackRect = tempRect;
                baseStackScale = targetStackScale;

                // It's unnecessary to stack up extra stacks if they can be resized already
                soundManager.PlaySfx(SoundManager.AudioSourceType.StackingUp_Scrape, SoundManager.Clips_StackingUp.BrickScrape.ToString());
            }

            SpawnStack();

        }

        /// <summary>
        /// Ends the round: it leaves Playing, submits and records the score, reports the play time,
        /// shows an ad, shows all slabs and zooms out, then opens the game-over UI after 1.5 s.
        /// </summary>
        public void GameOver()
        {
            //设置再来一局
            DataManager.rankID = Tools.mode_id;
            
            soundManager.PlaySfx(SoundManager.AudioSourceType.StackingUp_Slice, SoundManager.Clips_StackingUp.BrickSlice.ToString());
            gameCtrl.OnNormal(GameController.GamePlayMode.StackingUp);

            // The score submission is asynchronous and its callback only logs the result.
            SubmitUserScore(currentScore.ToString());
            
            // The stored best keeps the better of itself and this round's score.
            dataManager.HighestScore_Stack = (int)currentScore;

            // The event is sent with the play time truncated to whole seconds as its value.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("score", currentScore.ToString());
            LyAnalytics.eventValue("game_score", dic, (int)playDuration);

            Debug.Log("This playthrough duration: " + (int)playDuration + "s");

            LyAds.openAd("level_fail", (bool isSuccess) =>
            {
                Debug.Log("Level_fail openAd invoked.");
                if (isSuccess == true)
                {
                    LyAnalytics.eventNum("stack_level_fail");
                }
            });

            // 将游戏中所有的Stack显示出来
            EnableAllStacks();

            // The game-over UI is opened by name 1.5 s later, after the camera zoom-out has
            // started.
            camCtrl.ZoomOut();
            Invoke("DisplayGameOverUI", 1.5f);
            Debug.Log("GameOver!");
        }

        /// <summary>
        /// Invoked by name 2 s after ResetGame. Entering Playing before spawning lets Update move
        /// the first slab at height 0.
        /// </summary>
        public void StartGame()
        {
            gameCtrl.OnPlayGame(GameController.GamePlayMode.StackingUp);

            SpawnStack();

            // Play background music
            soundManager.PlaySfx(SoundManager.AudioSourceType.BgMusic, SoundManager.Clips_StackingUp.BeginGame.ToString());

            stackUiScript.SetGuideTextActive(!dataManager.GameData.isGuidePass);
            stackUiScript.SetPauseButtonActive(true);

            // The play timer restarts here, so it covers only Playing time from this round's first
            // slab on.
            playDuration = 0f;
        }

        public void ResetGame()
        {
            // Recycling must come first: the per-round reset clears the lists that still point at
            // the old slabs.
            RecycleAllStacks();

            // Resets the UI score text to the cleared score before the new round starts.
            InitializeGamePlayData();
            stackUiScript.txtScore.text = currentScore.ToString();

            // 我们需要先赋予好新的颜色数据矩阵，然后再进行背景色的初始化，否则可能会造成截取矩阵数据长度与梯度颜色数据
            // 矩阵数据长度不同步，进而导致程序内部报错
            if (currentSkinData.colorDataList.Count != 0)
            {
                // 尽管皮肤使用了固定颜色，但是我们传入颜色矩阵数据仍然是有用的，用来给背景色赋值
                colorManager.SetColorDataList(currentSkinData.colorDataList);
            }
            colorManager.ResetGradientData();

            // Fetched once and then kept for later rounds.
            if (bgGradientCtrl == null)
            {
                // 设置背景渐层
                bgGradientCtrl = stackUiScript.bgGradientCtrl;
            }

            // Gradient skins take their background from the colour manager, and fixed skins from
            // their own two colours, both over 2 s.
            if (currentSkinData.isBgGradient)
            {
                colorManager.SetBackgroundColor(false);
                bgGradientCtrl.ChangeColor(colorManager.BgTopColor, colorManager.BgBottomColor, 2.0f);
            }
            else
            {
                bgGradientCtrl.ChangeColor(currentSkinData.fixedBgTopColor, currentSkinData.fixedBgBottomColor, 2.0f);
            }

            // The base is built after the colour data is set, so it takes the round's first stack
            // colour.
            InitializeBaseStack();

            camCtrl.ResetCamera();
            // Re-enables the trigger that BlowUpStacks turned off.
            recycleCollider.enabled = true;

            // Runs an unlock pass at round start against the stored best score.
            CheckSkinUnlock();

            LastHighestScore = dataManager.UserInfo != null ? dataManager.UserInfo.score_all : null;
            Debug.Log("User lastHighestScore: " + LastHighestScore);

            // Starts play 2 s after the reset.
            Invoke("StartGame", 2f);
        }

        /// <summary>
        /// Auto control uses the same centre-distance test as FreezeStack, so an auto freeze takes
        /// the perfect path whenever the footprints also overlap.
        /// </summary>
        private bool AutoDetectPerfectFreeze()
        {
            if (WSingleton<DataSetter>.Instance.isAutoControl && !perfectFreezed)
            {
                // 计算位图面积
                Rect currentStackRect = new Rect(0f, 0f, baseStackScale.x, baseStackScale.z);
                currentStackRect.center = new Vector2(currentStackCtrl.transform.position.x, currentStackCtrl.transform.position.z);

                if (Vector2.Distance(currentStackRect.center, lastStackRect.center) < MatchPosErrorRange)
                {
                    Debug.Log("==============AUTO perfect match!==============");

                    // Keeps auto play from speeding up without limit: once combo speed-ups push
                    // the pass under 0.3 s, it goes back to 1.4 s.
                    if (currentMoveTime < 0.3f)
                        currentMoveTime = 1.4f;
                    
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Current perfect-freeze streak; it is 0 after any slice.
        /// </summary>
        public int GetComboCount()
        {
            return comboCount;
        }

        /// <summary>
        /// Number of saved footprints still available for regrowth.
        /// </summary>
        public int CountCutStackRects()
        {
            return cutStackRects.Count;
        }

        /// <summary>
        /// Depends on bgGradientCtrl, which is only set once ResetGame has run.
        /// </summary>
        public bool GetGradientUpdateStatus()
        {
            return bgGradientCtrl.GetGradientUpdateStatus();
        }

        /// <summary>
        /// Seconds spent in Playing since StartGame.
        /// </summary>
        public float GetPlayDuration()
        {
            return playDuration;
        }

        /// <summary>
        /// Current pass time of the moving slab, in seconds.
        /// </summary>
        public float GetCurrentMoveTime()
        {
            return currentMoveTime;
        }
    }
}
