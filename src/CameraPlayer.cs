/*
 * Drives the main camera. setCamera applies a fixed pose for each preset, and for most presets
 * initCamera then records relCameraPos, the offset from the objDirect pivot (held in the static
 * player) to this component's transform. Each Update, unless a preset or screen stops it early,
 * pulls curFOV back inside soft limits and lets pointer drags slide the pivot away from the avatar
 * with a fading glide. It then places this transform at the pivot plus relCameraPos and aims the
 * main camera just above the pivot. The zoom, height and rotation methods change curFOV,
 * relCameraPos or the camera, and Update then applies them.
 */
using UnityEngine;

public class CameraPlayer : MonoBehaviour
{
    /// <summary>
    /// Preset ids passed to setCamera. currentType keeps the last requested id and lastCamera the
    /// preset setCamera last applied. Update returns at once while lastCamera is Type_MiniMap.
    /// </summary>
    public const int Type_MiniMap = 0, Type_Map = 1, Type_WaitRom = 2, Type_Dance = 3, Type_Shop = 4, Type_Inventory = 5, Type_FindRom = 6, Type_EditHouse = 7, Type_Seftfie = 8;
    public int currentType = -1;
    /// <summary>
    /// Pivot the camera follows and orbits, normally objDirect's transform. It is static, so every
    /// instance shares it.
    /// </summary>
    public static Transform player;
    /// <summary>
    /// Update places this transform at player.position plus this offset, so height and rotation
    /// changes work by rewriting it.
    /// </summary>
    private static Vector3 relCameraPos;
    private static float relCameraPosMag;
    private static Vector3 newPos;
    public bool canChangeCamera, canRotateCamera, isSeftfie;
    public static float smooth = 1.5f;
    public GameObject objParent;
    float deltaX, deltaY, angle;
    public float lastValueZoom;
    Vector3 curPos, curAngle, V3x;
    Vector2 v2Old;
    /// <summary>
    /// curFOV is the target field of view. offsetFOV is the last zoom reading after division by
    /// ten, so changeFOV applies only the change between readings. Update zeroes offsetFOV whenever
    /// multitouch is off, so the next reading starts fresh.
    /// </summary>
    public static float offsetFOV = 60f, curFOV = 60f;
    public bool isProfile, isRunZoomCamera, isStopZoomEffect;
    public int lastCamera;
    public float lastFarClipPlane, lastFieldOfView;

    public Vector3 lastEulerAngles, lastPosition;
    Vector3 posCam;
    bool isDoReverse;
    /// <summary>
    /// Pivot object made by initObjDirect. It rides on the avatar until a drag detaches it, then
    /// Update pulls it back.
    /// </summary>
    public static GameObject objDirect;
    /// <summary>
    /// Bounds set by setHouseCamera, used to clamp the pivot while in Type_EditHouse.
    /// </summary>
    float space, xPos, yPos, wPos, hPos;
    /// <summary>
    /// Glide timer. A drag sets it to 5, and while it is positive the pivot keeps sliding by
    /// reverse * vel. In the normal view, Update counts it down in seconds while the avatar stands.
    /// </summary>
    float timeReverse = -1;
    public bool isMoveObjDirect;
    Vector3 anchorPos;
    public bool isSkipAngles;
    private void Awake()
    {
    }
    public void backUpCamera()
    {
    }

    public void restoreCamera()
    {
    }

    /// <summary>
    /// Creates the "direct" pivot only once and reattaches it to the avatar at local zero with the
    /// avatar's yaw. Without an avatar it returns before updating player, so player keeps its
    /// previous value.
    /// </summary>
    void initObjDirect()
    {
        if (objDirect == null)
            objDirect = new GameObject("direct");
        if (Canvas.avatar == null || Canvas.avatar.transform == null)
            return;
        if (Canvas.avatar.transform != null)
        {
            objDirect.transform.parent = Canvas.avatar.transform;
            objDirect.transform.localPosition = Vector3.zero;
            objDirect.transform.localEulerAngles = new Vector3(0, Canvas.avatar.transform.eulerAngles.y, 0);
        }

        player = objDirect.transform;
        anchorPos = player.position;

    }

    /// <summary>
    /// Applies the pose for a preset. Type_MiniMap and Type_Seftfie return before initCamera; the
    /// other listed cases fall through to it so relCameraPos matches the new pose.
    /// </summary>
    public void setCamera(int type)
    {
        currentType = type;
        isSeftfie = false;
        if (Canvas.avatar.transform != null)
        {
            initObjDirect();
        }
        // Reset on every call because Type_Seftfie raises it to 6.
        Camera.main.nearClipPlane = 1;
        switch (type)
        {
            // Fixed world pose with rotation and changing turned off. Because this case returns
            // early, relCameraPos keeps its old value, and Update skips all work while this preset
            // is active.
            case Type_MiniMap:
                Camera.main.transform.parent = null;
                lastFarClipPlane = Camera.main.farClipPlane = 500;
                lastFieldOfView = Camera.main.fieldOfView = 60;
                lastEulerAngles = Camera.main.transform.eulerAngles = new Vector3(50f, 180, 0);
                lastPosition = Camera.main.transform.position = new Vector3(-370, 90, 400);
                this.lastCamera = type;
                canChangeCamera = false;
                canRotateCamera = false;
                return;
            case Type_Map:
                Camera.main.transform.parent = null;
                lastFarClipPlane = Camera.main.farClipPlane = 2000;
                lastFieldOfView = Camera.main.fieldOfView = 30;
                // The camera sits 110 above and 170 along z from the avatar, and the 30 pitch, 180
                // yaw angles look back toward it.
                lastPosition = Camera.main.transform.position = new Vector3(Canvas.avatar.transform.position.x, Canvas.avatar.transform.position.y + 110, Canvas.avatar.transform.position.z + 170);
                // isSkipAngles works once: it keeps the current angles for this call and is then
                // cleared.
                if (!isSkipAngles)
                    lastEulerAngles = Camera.main.transform.eulerAngles = new Vector3(30, 180, 0);
                else
                {
                    isSkipAngles = false;
                }
                this.lastCamera = type;
                // With rotation enabled, the view starts 30 degrees around the pivot about world
                // up. initCamera below then recomputes the offset from the resulting pose.
                if (canRotateCamera && player != null)
                {
                    Camera.main.transform.RotateAround(player.position, Vector3.up, 30f);
                    relCameraPos = base.transform.position - player.position;
                }
                break;
            // Fixed pose for these three screens. The yaw is 150 on short screens and 155
            // otherwise, and any orbit parent from UpdateRotateCamera is dropped.
            case Type_Shop:
            case Type_Inventory:
            case Type_FindRom:
                Camera.main.transform.parent = null;
                lastPosition = Camera.main.transform.position = new Vector3(-56, 20, 67);
                if (Main.isShortScreen)
                    lastEulerAngles = Camera.main.transform.eulerAngles = new Vector3(0f, 150, 0);
                else
                    lastEulerAngles = Camera.main.transform.eulerAngles = new Vector3(0f, 155, 0);
                lastFarClipPlane = Camera.main.farClipPlane = 500;
                lastFieldOfView = Camera.main.fieldOfView = 30;
                resetRotateCamera();
                this.lastCamera = type;
                break;
            case Type_WaitRom:
                Camera.main.transform.parent = null;
                lastFarClipPlane = Camera.main.farClipPlane = 1500;
                lastFieldOfView = Camera.main.fieldOfView = 30;
                lastPosition = Camera.main.transform.position = new Vector3(Canvas.avatar.transform.position.x, Canvas.avatar.transform.position.y + 110, Canvas.avatar.transform.position.z + 170);
                lastEulerAngles = Camera.main.transform.eulerAngles = new Vector3(30, 180, 0);
                this.lastCamera = type;
                if (canRotateCamera && player != null)
                {
                    Camera.main.transform.RotateAround(player.position, Vector3.up, 30f);
                    relCameraPos = base.transform.position - player.position;
                }
                break;
            // Leaves the camera pose as it is; initCamera then captures the current offset for
            // edit mode.
            case Type_EditHouse:
                this.lastCamera = type;
                break;
            // Near clip 6 and field of view 75, which lies inside the 70 to 80 range the selfie
            // soft limits hold. isSeftfie makes Update only ease the field of view, and the early
            // return skips initCamera.
            case Type_Seftfie:
                Camera.main.transform.parent = null;
                Camera.main.nearClipPlane = 6;

                lastFarClipPlane = Camera.main.farClipPlane = 1500;
                lastFieldOfView = Camera.main.fieldOfView = 75;
                curFOV = Camera.main.fieldOfView;
                lastPosition = Camera.main.transform.position = new Vector3(Canvas.avatar.transform.position.x, Canvas.avatar.transform.position.y + 110, Canvas.avatar.transform.position.z + 170);
                lastEulerAngles = Camera.main.transform.eulerAngles = new Vector3(30, 180, 0);
                this.lastCamera = type;
                if (canRotateCamera && player != null)
                {
                    Camera.main.transform.RotateAround(player.position, Vector3.up, 30f);
                    relCameraPos = base.transform.position - player.position;
                }
                isSeftfie = true;
                return;
        }
        // Type_Dance and any unlisted value have no case and reach here with the pose unchanged.
        initCamera(objDirect.transform);
    }

    /// <summary>
    /// Moves the pivot to tran and stores the offset from it to this transform, which Update then
    /// keeps constant. curFOV is synced to the current field of view so easing starts from where
    /// the camera already is.
    /// </summary>
    public void initCamera(Transform tran)
    {
        Out.printLine("initCamera");
        initObjDirect();
        objDirect.transform.position = tran.position;
        relCameraPos = base.transform.position - objDirect.transform.position;
        relCameraPosMag = relCameraPos.magnitude - 0.5f;
        AngleChange = base.transform.eulerAngles;
        curFOV = Camera.main.fieldOfView;
        // A pending changeCameraView flight is cancelled unless Load.isJoinBus is set, in which
        // case it continues.
        if (!Load.isJoinBus)
        {
            isChangeCamera = false;
        }
    }
    bool isChangeCamera = false;
    Vector3 posChange, AngleChange, posOffset;


    /// <summary>
    /// Starts a flight: while isChangeCamera is set, Update lerps this transform toward position
    /// and returns before the normal follow code.
    /// </summary>
    public void changeCameraView(Vector3 position, Vector3 eulerAngles)
    {
        Out.printLine("changeCameraView");
        isChangeCamera = true;
        AngleChange = eulerAngles;
        posChange = position;
        curFOV = Camera.main.fieldOfView;
    }

    public void changeEulerAngles(Vector3 eulerAngles)
    {
        AngleChange = eulerAngles;
    }

    public static float offsetHigh = 0f;
    public bool lockCamera;
    bool isChangeHigh;

    /// <summary>
    /// In AR on the webcam screen the value goes to WebcamScr instead. Otherwise it lowers the
    /// follow offset by newHigh, clamped to 10..150. Example: y 110 with newHigh -50 gives 160,
    /// clamped to 150. isChangeHigh makes Update aim directly for one frame instead of smoothing.
    /// </summary>
    public void changeHigh(float newHigh)
    {
        if (ARManager.isLoadAR && Canvas.currentScreen == WebcamScr.gI())
        {
            WebcamScr.gI().changeHigh(newHigh);
            return;
        }
        if (player == null)
            return;
        relCameraPos -= new Vector3(0, newHigh, 0);
        if (relCameraPos.y < 10)
            relCameraPos.y = 10;
        if (relCameraPos.y > 150)
            relCameraPos.y = 150;
        isChangeHigh = true;
    }

    /// <summary>
    /// Shifts this transform vertically by the given amount, clamped to 18..32. Example: y 30 plus
    /// 5 gives 32.
    /// </summary>
    public void changeHighLookAvatarAngle(float newFOV)
    {
        Vector3 pos = base.transform.position;
        pos.y += newFOV;
        if (pos.y > 32)
            pos.y = 32;
        if (pos.y < 18)
            pos.y = 18f;
        base.transform.position = pos;
    }

    /// <summary>
    /// In AR the value scales the webcam view or the tracked object instead. Otherwise curFOV moves
    /// by the change since the last reading, and values past a limit move only a quarter as far.
    /// </summary>
    public void changeFOV(float newFOV)
    {
        if (ARManager.isLoadAR)
        {
            if (Canvas.currentScreen == WebcamScr.gI())
                WebcamScr.gI().scale(newFOV);
            else
                ARManager.scaleTrackingObj(newFOV);
            return;
        }
        newFOV = newFOV / 10;
        if (offsetFOV == newFOV)
            return;
        // Example: a reading of 300 becomes 30. With offsetFOV 20 and curFOV 30, curFOV becomes
        // 40. In the default branch that exceeds 35, so it becomes 35 + 5/4 = 36.25.
        curFOV = curFOV - offsetFOV + newFOV;
        offsetFOV = newFOV;
        if (isSeftfie)
        {
            if (curFOV < 70)
            {
                curFOV = 70 + (curFOV - 70) / 4;
            }
            if (curFOV > 80)
            {
                curFOV = 80 + (curFOV - 80) / 4;
            }
        }
        else if (Main.CAMERA_MODE)
        {
            if (curFOV < 5)
            {
                curFOV = 5 + (curFOV - 5) / 4;
            }
            if (curFOV > 35)
            {
                curFOV = 35 + (curFOV - 35) / 4;
            }
        }
        else
        {
            // The lower soft limit is 12 on rotating, game or house screens and 22 elsewhere. The
            // upper limit is 35 in both cases.
            if (canRotateCamera || Canvas.currentScreen == GameScr.gI() || Canvas.currentScreen == HouseScr.gI())
            {
                if (curFOV < 12)
                {
                    curFOV = 12 + (curFOV - 12) / 4;
                }
            }
            else if (curFOV < 22)
                curFOV = 22 + (curFOV - 22) / 4;
            if (curFOV > 35)
            {
                curFOV = 35 + (curFOV - 35) / 4;
            }
        }
    }


    /// <summary>
    /// Unparents the main camera before destroying the orbit parent, so the camera itself is not
    /// destroyed with it.
    /// </summary>
    public void resetRotateCamera()
    {
        if (objParent != null)
        {
            Camera.main.transform.parent = null;
            Destroy(objParent);
            objParent = null;
        }
    }

    /// <summary>
    /// Orbit mode while Avatar.isOnlyRotateAva is set. A horizontal drag spins an invisible parent
    /// of the camera with momentum, and a vertical drag raises or lowers the camera inside it. The
    /// momentum code after the outer if runs on every call.
    /// </summary>
    public void UpdateRotateCamera()
    {
        if (Avatar.isOnlyRotateAva)
        {
            // The parent is placed at the pivot when the pivot is below 50, and otherwise at
            // (0,1,0).
            if (objParent == null && player != null)
            {
                objParent = new GameObject("PosRotateCamera");
                if (player.transform.position.y < 50)
                    objParent.transform.position = player.transform.position;
                else
                {
                    objParent.transform.position = new Vector3(0, 1, 0);
                }
                V3x = Vector3.zero;

            }
            // The camera is parented only once. curPos and curAngle record its local pose, which
            // vertical drags offset from.
            if (objParent != null && Camera.main.transform.parent == null)
            {
                Camera.main.transform.parent = objParent.transform;
                curPos = Camera.main.transform.localPosition;
                curAngle = Camera.main.transform.localEulerAngles;
            }
            // With multitouch there is no drag handling: the same soft limits apply, and the field
            // of view closes half the gap to curFOV on each call.
            if (Main.multiTouch)
            {
                if (isSeftfie)
                {
                    if (curFOV < 70)
                    {
                        curFOV = 70 + (curFOV - 70) / 4;
                    }
                    if (curFOV > 80)
                    {
                        curFOV = 80 + (curFOV - 80) / 4;
                    }
                }
                else if (Main.CAMERA_MODE)
                {
                    if (curFOV < 5)
                    {
                        curFOV = 5 + (curFOV - 5) / 4;
                    }
                    if (curFOV > 35)
                    {
                        curFOV = 35 + (curFOV - 35) / 4;
                    }
                }
                else
                {
                    if (canRotateCamera || Canvas.currentScreen == GameScr.gI() || Canvas.currentScreen == HouseScr.gI())
                    {
                        if (curFOV < 12)
                        {
                            curFOV = 12 + (curFOV - 12) / 4;
                        }
                    }
                    else if (curFOV < 22)
                        curFOV = 22 + (curFOV - 22) / 4;
                    if (curFOV > 35)
                    {
                        curFOV = 35 + (curFOV - 35) / 4;
                    }
                }
                if (Camera.main.fieldOfView != curFOV)
                {
                    float d = (curFOV - Camera.main.fieldOfView) / 2;
                    Camera.main.fieldOfView += d;
                }
                return;
            }
            // Single touch, or the macOS editor where the mouse stands in for touch.
            if (Input.touchCount == 1 || Application.platform == RuntimePlatform.OSXEditor)
            {

                if (Input.GetMouseButtonDown(0))
                {
                    v2Old = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                }
                if (Input.GetMouseButton(0))
                {
                    // Example: a 100 pixel drag to the right gives v2Old.x - x = -100, so valX
                    // drops by 0.2. resX and resY add up movement for the axis choice, and delY
                    // keeps only this frame's vertical step.
                    valX += (v2Old.x - Input.mousePosition.x) / 500;
                    resX += (v2Old.x - Input.mousePosition.x);
                    resY += (v2Old.y - Input.mousePosition.y);
                    delY = (v2Old.y - Input.mousePosition.y);
                    v2Old = (Vector2)Input.mousePosition;

                    // Every fourth drag frame, the larger of the summed movements picks the axis:
                    // horizontal sets isLRUD. The sums then reset.
                    tdelay = (tdelay + 1) % 4;
                    if (tdelay == 0)
                    {
                        if (Mathf.Abs(resY) > Mathf.Abs(resX))
                        {
                            isLRUD = false;
                        }
                        else
                            isLRUD = true;
                        resX = resY = 0;
                    }

                }

            }
        }
        // Horizontal mode applies valX as yaw and lets it decay by one fifteenth per call, so 0.2
        // becomes about 0.187. The yaw is clamped to -20..12.
        if (isLRUD)
        {
            V3x.y += valX;
            valX -= valX / 15;
            if (V3x.y < -20)
                V3x.y = -20;
            if (V3x.y > 12)
                V3x.y = 12;
            if (objParent != null)
                objParent.transform.localEulerAngles = V3x;
        }
        else
        {
            // Vertical mode drops spin momentum. A delY of 70 raises angle by 2, clamped to
            // -10..8, and angle becomes the camera's height offset from curPos.
            valX = 0;
            angle += delY / 35;
            delY = 0;
            if (angle > 8)
                angle = 8;
            if (angle < -10)
                angle = -10;
            if (Avatar.isOnlyRotateAva)
            {
                Camera.main.transform.localPosition = curPos + new Vector3(0, angle, 0);
            }
        }
    }
    float delY, valX, resX, resY;
    int tdelay = 0;
    bool isLRUD = false;
    sbyte camEdit = -1;
    private bool isStopEff;
    sbyte isMoveCam;
    Vector3 vec1, vec2, vecDelta;
    float anX, anY;
    /// <summary>
    /// Runs each frame. After the early exits it handles, in order: field-of-view soft limits,
    /// selfie easing, pivot recovery, edit-house or normal drag panning, a changeCameraView flight,
    /// and finally the follow and aim step.
    /// </summary>
    void Update()
    {
        // Minimap, profile, pet-racing screens and AR leave the camera entirely to other code.
        if (lastCamera == Type_MiniMap)
            return;
        if (isProfile || Canvas.currentScreen == PetRacingScr.gI())
        {
            return;
        }
        if (ARManager.isLoadAR)
            return;
        // The rotation at the start of the frame. It is put back when GyroCamera is enabled, so
        // the gyro keeps control of orientation while position still follows.
        Quaternion qBackup = Camera.main.transform.rotation;
        // Without multitouch, curFOV is pulled back toward its range, half the remaining gap per
        // frame, and snaps once within 0.1.
        if (!Main.multiTouch)
        {
            offsetHigh = 0;
            offsetFOV = 0;
            if (isSeftfie)
            {
                if (curFOV < 70)
                {
                    curFOV = 70 + (curFOV - 70) / 4;
                }
                if (curFOV > 80)
                {
                    curFOV = 80 + (curFOV - 80) / 4;
                }
            }
            else if (Main.CAMERA_MODE)
            {
                if (curFOV < 5)
                {
                    curFOV = 5 + (curFOV - 5) / 4;
                }
                if (curFOV > 35)
                {
                    curFOV = 35 + (curFOV - 35) / 4;
                }
            }
            else if (!canRotateCamera && curFOV < 22 && Canvas.currentScreen != GameScr.gI() && Canvas.currentScreen != HouseScr.gI())
            {
                // Example: 18 becomes 20, 21, 21.5, 21.75, 21.875, then 21.9375, which is above
                // 21.9, so it snaps to 22.
                curFOV = curFOV + (22 - curFOV) / 2;
                if (curFOV > 21.9f)
                    curFOV = 22;
            }
            else if (curFOV < 15)
            {
                curFOV = curFOV + (15 - curFOV) / 2;
                if (curFOV > 14.9f)
                    curFOV = 15;
            }
            else if (curFOV > 35)
            {
                curFOV = curFOV + (35 - curFOV) / 2;
                if (curFOV < 35.1f)
                    curFOV = 35;
            }
        }
        // In selfie mode only the field of view is eased here; position and aim are left alone.
        if (isSeftfie)
        {
            if (Main.multiTouch && Camera.main.fieldOfView != curFOV)
            {
                float d = (curFOV - Camera.main.fieldOfView) / 2;
                Camera.main.fieldOfView += d;
            }

            return;
        }
        // The pivot is recovered if it was lost. initObjDirect sets player only when an avatar
        // exists.
        if (player == null)
        {
            if (objDirect == null)
            {
                initObjDirect();
            }
            else
                player = objDirect.transform;
        }
        // lockCamera freezes position and aim, while the field of view handling above still runs.
        if (lockCamera)
            return;
        // Edit-house panning. The pivot is detached from the avatar so drags move it freely inside
        // the setHouseCamera bounds.
        if (currentType == CameraPlayer.Type_EditHouse)
        {
            if (objDirect == null)
            {
                initObjDirect();
                objDirect.transform.parent = null;
            }
            else
                objDirect.transform.parent = null;
            if (!Main.multiTouch)
            {
                // A press counts only inside the inner screen rectangle. isPointerDown is cleared
                // so the press is consumed and not handled again.
                if (Canvas.isPointerDown && Canvas.isPoint(100, 120, Canvas.w - 200, Canvas.h - 160))
                {
                    isMoveCam = 1;
                    Canvas.isPointerDown = false;
                    Canvas.pxL = Canvas.px;
                    Canvas.pyL = Canvas.py;
                    deltaX = deltaY = 0;

                    // The grab point is where the ray meets the masked colliders within 2000,
                    // flattened to y = 0. camEdit becomes 2 only on a hit, so drags need a valid
                    // grab point.
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, 2000, 131072))
                    {
                        pointClick = hit.point;
                        pointClick.y = 0;
                        camEdit = 2;
                    }
                    xMouse = Input.mousePosition.x;
                    yMouse = Input.mousePosition.y;
                }
                if (camEdit > 0)
                {
                    if (Canvas.isPointerDrag)
                    {
                        if (objDirect == null)
                        {
                            initObjDirect();
                            objDirect.transform.parent = null;
                        }
                        else
                            objDirect.transform.parent = null;
                        objDirect.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(ray, out hit, 2000, 131072))
                        {
                            pointDrag = hit.point;
                            pointDrag.y = 0;
                            // The pivot moves opposite the drag by half its length. Example: a
                            // grab at x 0 dragged to x 10 gives reverse (-1,0,0) and vel 5, so the
                            // pivot shifts 5 units toward -x.
                            reverse = (pointClick - pointDrag).normalized;
                            vel = (pointClick - pointDrag).magnitude / 2;
                            reverse.y = 0;
                        }
                        objDirect.transform.position += reverse * vel;
                        Canvas.pxL = Canvas.px;
                        Canvas.pyL = Canvas.py;
                        // vel is kept, so the glide below continues this motion. This branch never
                        // counts timeReverse down.
                        timeReverse = 5;
                    }
                    // On release the last ray is cast again and one final step is applied.
                    if (Canvas.isPointerRelease)
                    {
                        Debug.Log("isRelease");
                        Canvas.isPointerRelease = false;
                        camEdit = -1;
                        if (isMoveCam > 0 && HelpScr.isHelpBegin && HelpScr.gI().currentStep == 8)
                        {
                            HelpScr.gI().doNextStepHelpBegin();
                        }
                        isMoveCam = 0;
                        if (Physics.Raycast(ray, out hit, 2000, 131072))
                        {
                            pointDrag = hit.point;
                            pointDrag.y = 0;
                            objDirect.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                            reverse = (pointClick - pointDrag).normalized;
                            vel = (pointClick - pointDrag).magnitude / 2;
                            reverse.y = 0;
                            objDirect.transform.position += reverse * vel;

                        }
                    }
                }
            }

            // vel loses a quarter each frame, so the glide fades. Example: x 100, w 50, spa 10
            // clamp x to 40..110; y 200, h 80 clamp z to 190..290.
            if (timeReverse > 0)
            {
                vel -= vel / 4;
                Vector3 newPosReverse = objDirect.transform.position + reverse * vel;

                if (newPosReverse.x > xPos + space)
                    newPosReverse.x = xPos + space;
                if (newPosReverse.x < xPos - wPos - space)
                    newPosReverse.x = xPos - wPos - space;
                if (newPosReverse.z < yPos - space)
                    newPosReverse.z = yPos - space;
                if (newPosReverse.z > yPos + hPos + space)
                    newPosReverse.z = yPos + hPos + space;
                objDirect.transform.position = newPosReverse;
            }

        }
        else
        {
            // Normal view: panning is skipped while joining a bus and in camera mode with the
            // interface hidden.
            if (!Load.isJoinBus)
            {
                if (Main.CAMERA_MODE && Main.HIDE_GUI)
                {

                }
                else
                {
                    moveCameraToOtherPlace();
                    if (Canvas.avatar != null && Load.mapCurrent != 5)
                    {
                        // The timer runs only while the avatar stands, so about five seconds of
                        // standing after a drag starts the return to the avatar.
                        if (Canvas.avatar.action == Canvas.avatar.STAND_ACTION_CURRENT && timeReverse > 0)
                        {
                            timeReverse -= Time.deltaTime;
                            if (timeReverse < 0)
                            {
                                isMoveObjDirect = true;
                            }
                        }
                        if (isMoveObjDirect)
                        {
                            // Each frame covers 20% of the remaining distance, so 10 units become
                            // 8, then 6.4. Within 0.5 the pivot is reattached to the avatar at
                            // local zero.
                            objDirect.transform.position = Vector3.Lerp(objDirect.transform.position, Canvas.avatar.playerObj.transform.position, 0.2f);
                            if (Mathf.Abs(Vector3.Distance(objDirect.transform.position, Canvas.avatar.playerObj.transform.position)) < 0.5f)
                            {
                                objDirect.transform.parent = Canvas.avatar.playerObj.transform;
                                objDirect.transform.localPosition = Vector3.zero;
                                isMoveObjDirect = false;
                            }
                        }
                    }
                }

            }
        }
        // changeCameraView flight: this transform follows the target and the normal follow step is
        // skipped.
        if (isChangeCamera)
        {
            // The target keeps the pivot's x unless the pivot sits at the origin.
            if (player.position != Vector3.zero)
                posChange = new Vector3(player.position.x, posChange.y, posChange.z);
            // Height is capped at 250 before the lerp.
            if (transform.position.y > 250)
                transform.position = new Vector3(posChange.x, 250, transform.position.z);
            // Moves about 1.2 times deltaTime of the remaining gap each frame, roughly 2% at 60
            // frames per second.
            base.transform.position = Vector3.Lerp(base.transform.position, posChange, 1.2f * Time.deltaTime);
            if (!GyroCamera.isEnable)
            {
                float yLook = 15;
                if (Camera.main.transform.position.y < yLook)
                    yLook = Camera.main.transform.position.y - 0.5f;
                // When the pivot has y 1000 or sits at the origin, the camera aims at Load.bus
                // instead.
                if (player.position.y == 1000 || player.position == Vector3.zero)
                {
                    Camera.main.transform.LookAt(Load.bus.transform.position + new Vector3(0, yLook, 0));
                }
                else
                {
                    Camera.main.transform.LookAt(player.position + new Vector3(0, yLook, 0));
                    Camera.main.transform.eulerAngles += Main.ANGLE_ROTATE_CAM;
                }
            }

            if (GyroCamera.isEnable)
            {
                Camera.main.transform.rotation = qBackup;
            }

            return;
        }
        // With multitouch the field of view closes half the gap to curFOV each frame, as in the
        // selfie branch.
        if (Main.multiTouch)
        {
            if (Camera.main.fieldOfView != curFOV)
            {
                float d = (curFOV - Camera.main.fieldOfView) / 2;
                Camera.main.fieldOfView += d;
            }

            newPos = player.position + relCameraPos;
            base.transform.position = newPos;

        }
        else
        {
            // Without a pivot there is nothing to follow, so the frame ends here.
            if (player != null)
                newPos = player.position + relCameraPos;
            else
                return;

            base.transform.position = newPos;
        }
        // The aim point is yLook above the pivot. If the camera is lower than 15, yLook becomes
        // its y minus 0.5; for example, at y 10 it aims 9.5 above the pivot.
        if (!GyroCamera.isEnable)
        {
            float yLook = 15;
            if (Camera.main.transform.position.y < yLook)
                yLook = Camera.main.transform.position.y - 0.5f;
            // In hidden-interface camera mode the turn is smoothed: at 60 frames per second each
            // frame moves 5% of the way to the new rotation.
            if (Main.CAMERA_MODE && Main.HIDE_GUI && !isChangeHigh)
            {
                Quaternion qOld = Camera.main.transform.rotation;
                Camera.main.transform.LookAt(player.position + new Vector3(0, yLook, 0));
                Camera.main.transform.eulerAngles += Main.ANGLE_ROTATE_CAM;
                Quaternion qNew = Camera.main.transform.rotation;
                Camera.main.transform.rotation = Quaternion.Lerp(qOld, qNew, Time.deltaTime * 3);
            }
            else
            {
                Camera.main.transform.LookAt(player.position + new Vector3(0, yLook, 0));
                Camera.main.transform.eulerAngles += Main.ANGLE_ROTATE_CAM;
            }
            
        }

        if (GyroCamera.isEnable)
        {
            Camera.main.transform.rotation = qBackup;
        }
        // The direct aim from changeHigh lasts one frame.
        isChangeHigh = false;
    }
    /// <summary>
    /// Orbits the camera around the pivot, scaled per device. Example: 20 becomes 2 when
    /// Canvas.TYPE_DIVICE is 2, 10 on screens under 640 high, and 4 otherwise. AR and selfie modes
    /// pass the value on instead.
    /// </summary>
    public void updateRotateAround(float angle)
    {
        if (!canRotateCamera)
            return;
        if (Canvas.TYPE_DIVICE == 2)
            angle /= 10;
        else if (Screen.height < 640)
            angle /= 2;
        else angle /= 5;
        // AR turns the tracked object or webcam view by minus twice the scaled value.
        if (ARManager.isLoadAR)
        {
            if (Canvas.currentScreen == WebcamScr.gI())
                WebcamScr.gI().rotate(-angle * 2);
            else
                ARManager.rotateTrackingObj(-angle * 2);
            return;
        }
        if (isSeftfie)
        {
            SeftfieScr.gI().updateRotateAround(angle);
            return;
        }
        if (player != null)
        {
            // The offset is re-read after rotating so Update keeps the new orbit position.
            Camera.main.transform.RotateAround(player.position, Vector3.up, angle);
            relCameraPos = base.transform.position - player.position;
        }
    }
    Ray ray;
    RaycastHit hit;
    Vector3 pointClick, pointDrag, pointClickReve, pointDragReve;
    Vector3 reverse, camToPos;
    float vel = 0;
    float xMouse, yMouse, xMouse1, yMouse1;
    /// <summary>
    /// Stores checkPos as the shared newPos.
    /// </summary>
    private bool ViewingPosCheck(Vector3 checkPos)
    {
        newPos = checkPos;
        return true;
    }
    /// <summary>
    /// Eases the camera toward a shop-style pose in front of obj. The first call fixes the target
    /// and lastValueZoom. Nothing in this class clears isRunZoomCamera, so later calls keep the
    /// same target.
    /// </summary>
    public void ZoomCamera(float val, GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        if (!isRunZoomCamera)
        {
            lastValueZoom = Camera.main.fieldOfView;
            posCam = obj.transform.position + new Vector3(-56, 18, 67);
            isRunZoomCamera = true;
            isStopEff = true;
        }
        // Field of view, angles and position each close 20% of their gap per call. Example: a
        // field of view of 30 heading to 20 becomes 28, then 26.4.
        if (isStopEff)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, val, .2f);
            if (Main.isShortScreen)
                Camera.main.transform.eulerAngles = Vector3.Lerp(Camera.main.transform.eulerAngles, new Vector3(0f, 150, 0), .2f);
            else
                Camera.main.transform.eulerAngles = Vector3.Lerp(Camera.main.transform.eulerAngles, new Vector3(0f, 155, 0), .2f);
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, posCam, .2f);
            // Within one unit the effect ends and any orbit parent is removed.
            if ((posCam - Camera.main.transform.position).magnitude < 1)
            {
                isStopEff = false;
                resetRotateCamera();
            }
        }
    }
    /// <summary>
    /// Same effect aimed at a point, with the target 20 rather than 18 above it.
    /// </summary>
    public void ZoomCamera(float val, Vector3 pos)
    {
        if (!isRunZoomCamera)
        {
            lastValueZoom = Camera.main.fieldOfView;
            posCam = pos + new Vector3(-56, 20, 67);
            isRunZoomCamera = true;
            isStopEff = true;
        }
        if (isStopEff)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, val, .2f);
            if (Main.isShortScreen)
                Camera.main.transform.eulerAngles = Vector3.Lerp(Camera.main.transform.eulerAngles, new Vector3(0f, 150, 0), .2f);
            else
                Camera.main.transform.eulerAngles = Vector3.Lerp(Camera.main.transform.eulerAngles, new Vector3(0f, 155, 0), .2f);
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, posCam, .2f);
            if ((posCam - Camera.main.transform.position).magnitude < 1)
            {
                isStopEff = false;
                resetRotateCamera();
            }
        }
    }
    /// <summary>
    /// Sets isDoReverse and runs action at once.
    /// </summary>
    public void ReverseLastCamera(IAction action)
    {
        isDoReverse = true;
        if (isDoReverse)
        {
            action.perform();
        }
    }
    /// <summary>
    /// Stores the rectangle and margin that clamp the edit-house glide in Update.
    /// </summary>
    public void setHouseCamera(int x, int y, int w, int h, int spa)
    {
        xPos = x;
        yPos = y;
        wPos = w;
        hPos = h;
        space = spa;
    }

    /// <summary>
    /// Normal-view panning: a drag on the game, house or an allowed waiting-room screen slides the
    /// pivot, which stays within a fixed radius of the avatar. It runs only with no menu, popup or
    /// dialog open, and only after the opening help reaches step 8.
    /// </summary>
    public void moveCameraToOtherPlace()
    {
        if (HelpScr.isHelpBegin && HelpScr.gI().currentStep < 8)
        {
            return;
        }
        if (Main.CAMERA_MODE && Main.HIDE_GUI)
        {

        }
        else
            if (Canvas.currentMenu == null && Canvas.currentPopup == null && Canvas.currentDialog == null)
            {
                if (Canvas.currentScreen == GameScr.me || Canvas.currentScreen == HouseScr.me || (Canvas.currentScreen == WaitingRoomScr.me && WaitingRoomScr.gI().checkCanMoveCamera()))
                {
                    if (!Main.multiTouch)
                    {
                        // Same grab logic as edit mode, except isMoveCam becomes 1 even without a
                        // ray hit.
                        if (Canvas.isPointerDown && Canvas.isPoint(100, 120, Canvas.w - 200, Canvas.h - 160))
                        {
                            isMoveCam = 1;
                            Canvas.isPointerDown = false;
                            Canvas.pxL = Canvas.px;
                            Canvas.pyL = Canvas.py;
                            deltaX = deltaY = 0;

                            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            if (Physics.Raycast(ray, out hit, 2000, 131072))
                            {
                                pointClick = hit.point;
                                pointClick.y = 0;
                                isMoveCam = 2;
                            }
                            xMouse = Input.mousePosition.x;
                            yMouse = Input.mousePosition.y;
                        }
                        if (isMoveCam > 0)
                        {
                            if (Canvas.isPointerDrag)
                            {
                                if (objDirect == null)
                                {
                                    initObjDirect();
                                    objDirect.transform.parent = null;
                                }
                                else
                                    objDirect.transform.parent = null;
                                objDirect.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                                if (Physics.Raycast(ray, out hit, 2000, 131072))
                                {
                                    pointDrag = hit.point;
                                    pointDrag.y = 0;
                                    reverse = (pointClick - pointDrag).normalized;
                                    vel = (pointClick - pointDrag).magnitude / 2;
                                    reverse.y = 0;
                                }
                                // reverse and vel are zeroed after each drag step, so only the
                                // release step leaves motion for the glide.
                                objDirect.transform.position += reverse * vel;
                                reverse = Vector3.zero;
                                vel = 0;
                                Canvas.pxL = Canvas.px;
                                Canvas.pyL = Canvas.py;
                                timeReverse = 5;
                            }
                            if (Canvas.isPointerRelease)
                            {
                                Canvas.isPointerRelease = false;
                                // Releasing a pan during help step 8 advances the opening help.
                                if (isMoveCam > 0 && HelpScr.isHelpBegin && HelpScr.gI().currentStep == 8)
                                {
                                    HelpScr.gI().doNextStepHelpBegin();
                                }
                                isMoveCam = 0;
                                if (Physics.Raycast(ray, out hit, 2000, 131072))
                                {
                                    pointDrag = hit.point;
                                    pointDrag.y = 0;
                                    objDirect.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                                    reverse = (pointClick - pointDrag).normalized;
                                    vel = (pointClick - pointDrag).magnitude / 2;
                                    reverse.y = 0;
                                    objDirect.transform.position += reverse * vel;
                                }
                            }
                        }
                    }

                    // Glide within a radius of 120 around the avatar, or 180 when Load.mapCurrent
                    // is 5. Example: a step that would land 130 away is placed on the 120 circle
                    // in the same direction.
                    if (timeReverse > 0)
                    {
                        vel -= vel / 4;
                        objDirect.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                        int radius = 120;
                        if (Load.mapCurrent == 5)
                            radius = 180;
                        if ((objDirect.transform.position + reverse * vel - Canvas.avatar.playerObj.transform.position).magnitude > radius)
                        {
                            objDirect.transform.position = Canvas.avatar.playerObj.transform.position + (objDirect.transform.position + reverse * vel - Canvas.avatar.playerObj.transform.position).normalized * radius;
                        }
                        else
                            objDirect.transform.position += reverse * vel;
                    }

                }
            }
    }
    /// <summary>
    /// Moves the pivot and sets its yaw, then places this transform at pos plus the offset and
    /// rotates the main camera around pos by angle. A zero pos keeps the pivot where it is, and
    /// angle -1 keeps its yaw.
    /// </summary>
    public void setPosCamera(Vector3 pos, float angle)
    {
        Out.Log("setPosCamera " + pos + " " + angle);
        if (pos != Vector3.zero)
            objDirect.transform.position = pos;
        if (angle != -1)
            objDirect.transform.eulerAngles = new Vector3(0, angle, 0);
        this.transform.position = pos + relCameraPos;
        Camera.main.transform.RotateAround(pos, Vector3.up, angle);
    }
    /// <summary>
    /// Stops any glide and makes Update pull the pivot back to the avatar right away.
    /// </summary>
    public void resetMoveCamera()
    {
        timeReverse = 0;
        isMoveObjDirect = true;
    }
    /// <summary>
    /// Points the main camera at 15 above the pivot and adds Main.ANGLE_ROTATE_CAM, without
    /// Update's smoothing.
    /// </summary>
    public void resetRotateCameraGyro()
    {

        if (Main.CAMERA_MODE && Main.HIDE_GUI && !isChangeHigh)
        {
            Camera.main.transform.LookAt(player.position + new Vector3(0, 15, 0));
            Camera.main.transform.eulerAngles += Main.ANGLE_ROTATE_CAM;

        }
        else
        {

            Camera.main.transform.LookAt(player.position + new Vector3(0, 15, 0));
            Camera.main.transform.eulerAngles += Main.ANGLE_ROTATE_CAM;
        }
    }
}
