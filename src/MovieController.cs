/*
 * Plays a token-use cinematic by driving child MovieActor objects, which Awake looks up by
 * GameObject name. Every later step reaches them through that dictionary, so children named
 * "Ball0"–"Ball6", "BallSlot0"–"BallSlot6", "CircleRoot" and the others used here must exist.
 * OnEnable chooses bead visuals by token type. PlayUseTokenBG resets the scene, starts looping
 * background motion and after half a second calls PlayBallEquip, which animates only the slots
 * whose filled state changed. PlayUseTokenMovie runs the ball flight and camera path, repeating
 * while `replay` is set, and PlayUseTokenResult switches to the final shot. The inner-circle
 * coroutine keeps `innerCircleFront` updated, and this decides the direction from which balls drop
 * into slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovieController : MonoBehaviour
{
        /// <summary>
        /// Filled once in Awake. Dictionary.Add throws on a duplicate key, so two child actors must
        /// not share a name.
        /// </summary>
        private Dictionary<string, MovieActor> actors = new Dictionary<string, MovieActor>();
        public Transform useTokenResultCamPos;
        /// <summary>
        /// Slot i's flag is true when the last PlayBallEquip count was greater than i;
        /// PlayUseTokenBGCoroutine resets all seven to false.
        /// </summary>
        private bool ballEquip0 = false;
        private bool ballEquip1 = false;
        private bool ballEquip2 = false;
        private bool ballEquip3 = false;
        private bool ballEquip4 = false;
        private bool ballEquip5 = false;
        private bool ballEquip6 = false;

        /// <summary>
        /// Running sum of inner-circle half-turns kept modulo 2; `innerCircleFront` is derived from
        /// it.
        /// </summary>
        private int sideTotal = 0;
        private bool innerCircleFront = true;
        /// <summary>
        /// While true, PlayUseTokenMovie repeats its sequence after each pass.
        /// </summary>
        public bool replay = false;

        private void Awake()
        {
                // The true argument includes inactive children, so actors that start hidden are
                // still registered.
                MovieActor[] components = GetComponentsInChildren<MovieActor>(true);
                foreach( MovieActor component in components )
                {
                        actors.Add(component.gameObject.name, component);
                }
        }

        private void OnEnable()
        {
                // Awake runs before OnEnable, so the dictionary is already filled here.
                InitBalls();

                // Skipped when no sound manager is available.
                if( SoundMgr.Instance )
                {
                        SoundMgr.Instance.StopBGM();
                }
        }

        /// <summary>
        /// ムービーに登場するアクター全員のTransformをリセットします
        /// </summary>
        private void ResetActorsTransform()
        {
                foreach( KeyValuePair<string, MovieActor> actor in actors )
                {
                        actor.Value.ResetTransform();
                }
        }

        /// <summary>
        /// 指玉の初期化
        /// </summary>
        private void InitBalls()
        {
                // 指タマの色切り替え & ON-OFF
                DSUtil.FindChild(actors["Ball0"].gameObject, "bead").SetActive(UIUseToken.type == UIUseToken.Type.NORMAL);
                // Each ball shows its "bead" child only for NORMAL and its "bead_premium" child
                // only for PRIMIUM; for any other type both stay hidden.
                DSUtil.FindChild(actors["Ball1"].gameObject, "bead").SetActive(UIUseToken.type == UIUseToken.Type.NORMAL);
                DSUtil.FindChild(actors["Ball2"].gameObject, "bead").SetActive(UIUseToken.type == UIUseToken.Type.NORMAL);
                DSUtil.FindChild(actors["Ball3"].gameObject, "bead").SetActive(UIUseToken.type == UIUseToken.Type.NORMAL);
                DSUtil.FindChild(actors["Ball4"].gameObject, "bead").SetActive(UIUseToken.type == UIUseToken.Type.NORMAL);
                DSUtil.FindChild(actors["Ball5"].gameObject, "bead").SetActive(UIUseToken.type == UIUseToken.Type.NORMAL);
                DSUtil.FindChild(actors["Ball6"].gameObject, "bead").SetActive(UIUseToken.type == UIUseToken.Type.NORMAL);
                DSUtil.FindChild(actors["Ball0"].gameObject, "bead_premium").SetActive(UIUseToken.type == UIUseToken.Type.PRIMIUM);
                DSUtil.FindChild(actors["Ball1"].gameObject, "bead_premium").SetActive(UIUseToken.type == UIUseToken.Type.PRIMIUM);
                DSUtil.FindChild(actors["Ball2"].gameObject, "bead_premium").SetActive(UIUseToken.type == UIUseToken.Type.PRIMIUM);
                DSUtil.FindChild(actors["Ball3"].gameObject, "bead_premium").SetActive(UIUseToken.type == UIUseToken.Type.PRIMIUM);
                DSUtil.FindChild(actors["Ball4"].gameObject, "bead_premium").SetActive(UIUseToken.type == UIUseToken.Type.PRIMIUM);
                DSUtil.FindChild(actors["Ball5"].gameObject, "bead_premium").SetActive(UIUseToken.type == UIUseToken.Type.PRIMIUM);
                DSUtil.FindChild(actors["Ball6"].gameObject, "bead_premium").SetActive(UIUseToken.type == UIUseToken.Type.PRIMIUM);
        }

        public void PlayBallEquip(int count)
        {
                // While inactive nothing happens and the flags keep their old values, so the next
                // call compares against the earlier state.
                if( !gameObject.activeInHierarchy ) return;

                // 装着個数フラグを更新
                bool b0 = (count > 0) ? true : false;
                // Slot i counts as filled when count > i. For example, count 3 fills slots 0–2. A
                // count of zero or less fills none, and anything above 7 behaves like 7.
                bool b1 = (count > 1) ? true : false;
                bool b2 = (count > 2) ? true : false;
                bool b3 = (count > 3) ? true : false;
                bool b4 = (count > 4) ? true : false;
                bool b5 = (count > 5) ? true : false;
                bool b6 = (count > 6) ? true : false;

                // 装着個数フラグが変わっている場合は，
                // 指玉着脱演出再生

                if( ballEquip0 != b0 ) { OnBallEquipChanged(b0, actors["Ball0"], actors["BallSlot0"], 0.0f, innerCircleFront); }
                // Only slots whose state changed animate. Equip delays step by 0.05 s per slot, so
                // balls land one after another. For example, going from 5 to 2 hides slots 2, 3
                // and 4, and hiding ignores the delay.
                if( ballEquip1 != b1 ) { OnBallEquipChanged(b1, actors["Ball1"], actors["BallSlot1"], 0.05f, innerCircleFront); }
                if( ballEquip2 != b2 ) { OnBallEquipChanged(b2, actors["Ball2"], actors["BallSlot2"], 0.1f, innerCircleFront); }
                if( ballEquip3 != b3 ) { OnBallEquipChanged(b3, actors["Ball3"], actors["BallSlot3"], 0.15f, innerCircleFront); }
                if( ballEquip4 != b4 ) { OnBallEquipChanged(b4, actors["Ball4"], actors["BallSlot4"], 0.2f, innerCircleFront); }
                if( ballEquip5 != b5 ) { OnBallEquipChanged(b5, actors["Ball5"], actors["BallSlot5"], 0.25f, innerCircleFront); }
                if( ballEquip6 != b6 ) { OnBallEquipChanged(b6, actors["Ball6"], actors["BallSlot6"], 0.3f, innerCircleFront); }

                // 装着個数フラグを更新
                ballEquip0 = b0;
                // Stored after the comparisons above, which need the previous values.
                ballEquip1 = b1;
                ballEquip2 = b2;
                ballEquip3 = b3;
                ballEquip4 = b4;
                ballEquip5 = b5;
                ballEquip6 = b6;
        }

        /// <summary>
        /// Equipping parents the ball to its slot, then tweens it in from 500 units above or below
        /// over 0.2 s. The slot particles and the CircleRoot shake are timed for delay+0.2, the
        /// landing moment. Unequipping hides the ball at once and emits particles right away.
        /// </summary>
        private void OnBallEquipChanged(bool equip, MovieActor ball, MovieActor slot, float delay, bool isFront)
        {
                if( equip )
                {
                        slot.EmitParticles(delay + 0.2f, 3);
                        const float MOVE_AMOUNT_Y = 500.0f;
                        // Front drops the ball from above, otherwise from below, matching which
                        // side of the inner circle currently faces forward.
                        Vector3 move = isFront ? new Vector3(0, MOVE_AMOUNT_Y, 0) : new Vector3(0, -MOVE_AMOUNT_Y, 0);
                        ball.gameObject.SetActive(true);
                        ball.transform.parent = slot.transform;
                        ball.transform.localPosition = Vector3.zero;
                        ball.transform.localRotation = Quaternion.identity;
                        ball.transform.localScale = Vector3.one;
                        // iTween calls "OnCompleteMove" by name on this GameObject, so renaming
                        // that method silently stops the landing sound.
                        iTween.MoveFrom(ball.gameObject, iTween.Hash("position", move, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", delay, "oncomplete", "OnCompleteMove", "oncompletetarget", this.gameObject));
                        // The "CircleRoot" parameter is passed to OnShakeComplete as the actor
                        // name to reset after the shake.
                        iTween.ShakePosition(actors["CircleRoot"].gameObject, iTween.Hash("amount", new Vector3(10f, 10f, 10f), "time", 0.3f, "delay", delay + 0.2f, "oncomplete", "OnShakeComplete", "oncompletetarget", this.gameObject, "oncompleteparams", "CircleRoot"));
                }
                else
                {
                        ball.gameObject.SetActive(false);
                        slot.EmitParticles(0, 3);
                }
        }

        /// <summary>
        /// シェイクが完了したときに呼ばれます
        /// </summary>
        /// <param name="actorName"></param>
        private void OnShakeComplete(string actorName)
        {
                // Called by iTween with the actor name given as oncompleteparams, so the name must
                // be a dictionary key.
                actors[actorName].ResetPosition();
        }

        private void OnCompleteMove()
        {
                // Runs once for each ball that finishes its drop-in tween.
                SoundMgr.Instance.PlaySound("Sound/UIEffect/SE_TokenInsert_01");
        }

        /// <summary>
        /// 使用演出TOP背景を再生
        /// </summary>
        public void PlayUseTokenBG()
        {
                if( !gameObject.activeInHierarchy ) return;

                // Stops coroutines running on this component, so the endless background loops are
                // not started twice.
                StopAllCoroutines();
                StartCoroutine(PlayUseTokenBGCoroutine());
        }

        /// <summary>
        /// 使用演出TOP背景を再生するコルーチン
        /// </summary>
        /// <returns></returns>
        public IEnumerator PlayUseTokenBGCoroutine()
        {
                // Guarded here as well because the coroutine can be started without going through
                // PlayUseTokenBG.
                if( !gameObject.activeInHierarchy ) yield break;

                ResetActorsTransform();

                // With every flag false and every ball hidden, the PlayBallEquip call after the
                // wait sees each filled slot as changed and animates all of them in.
                sideTotal = 0;
                ballEquip0 = false;
                ballEquip1 = false;
                ballEquip2 = false;
                ballEquip3 = false;
                ballEquip4 = false;
                ballEquip5 = false;
                ballEquip6 = false;

                actors["WorldTop"].gameObject.SetActive(true);
                actors["WorldBot"].gameObject.SetActive(false);
                actors["Ball0"].gameObject.SetActive(false);
                actors["Ball1"].gameObject.SetActive(false);
                actors["Ball2"].gameObject.SetActive(false);
                actors["Ball3"].gameObject.SetActive(false);
                actors["Ball4"].gameObject.SetActive(false);
                actors["Ball5"].gameObject.SetActive(false);
                actors["Ball6"].gameObject.SetActive(false);
                // Clears leftover particles from an earlier movie pass.
                actors["Energy"].ClearAndStopParticles();

                // 回転アニメーション
                StartCoroutine(BGAnim_CircleRoot());
                // These three loops never end by themselves; only StopAllCoroutines or
                // deactivating the object stops them.
                StartCoroutine(BGAnim_CircleOuter());
                StartCoroutine(BGAnim_CircleInner());

                // 星のクラウドを常に回す
                iTween.RotateAdd(actors["StarCrowdRoot"].gameObject, iTween.Hash("z", 360f, "time", 10.0f, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));

                // Gives the background half a second before balls start dropping in.
                yield return new WaitForSeconds(0.5f);
                PlayBallEquip(UIUseToken.numTokens);
        }

        /// <summary>
        /// ガチャ演出BGアニメRootを再生するコルーチン
        /// </summary>
        /// <returns></returns>
        private IEnumerator BGAnim_CircleRoot()
        {
                while( true )
                {
                        // Float Random.Range includes both ends, so each pause lasts 5 to 10
                        // seconds.
                        float duration = Random.Range(5.0f, 10.0f);
                        yield return new WaitForSeconds(duration);

                        // Integer Random.Range excludes its upper bound, so angle is -1, 0 or 1,
                        // giving a quarter turn either way or none.
                        int angle = Random.Range(-1, 2);
                        iTween.RotateAdd(actors["CircleRoot"].gameObject, iTween.Hash("y", angle * 90f, "time", 1.0f));
                }
        }

        /// <summary>
        /// ガチャ演出BGアニメOuterを再生するコルーチン
        /// </summary>
        /// <returns></returns>
        private IEnumerator BGAnim_CircleOuter()
        {
                while( true )
                {
                        float duration = Random.Range(1.0f, 10.0f);
                        yield return new WaitForSeconds(duration);

                        int angle = Random.Range(-1, 2);
                        // Same pattern with half turns on x, after pauses of 1 to 10 seconds.
                        iTween.RotateAdd(actors["CircleOuter"].gameObject, iTween.Hash("x", angle * 180f, "time", 1.0f));
                }
        }

        /// <summary>
        /// ガチャ演出BGアニメInnerを再生するコルーチン
        /// </summary>
        /// <returns></returns>
        private IEnumerator BGAnim_CircleInner()
        {
                while( true )
                {
                        float duration = Random.Range(1.0f, 10.0f);
                        yield return new WaitForSeconds(duration);

                        int angle = Random.Range(-1, 2);
                        iTween.RotateAdd(actors["CircleInner"].gameObject, iTween.Hash("x", -angle * 180f, "time", 1.0f));
                        // C# % keeps the sign, so sideTotal stays at -1, 0 or 1. Any odd sum of
                        // half turns leaves the inner circle flipped. For example, +1 gives 1
                        // (back), then -1 gives 0 (front), and from 0 a -1 gives -1 (back).
                        sideTotal += angle;
                        sideTotal %= 2; // 0or1だけにしたい
                        innerCircleFront = (sideTotal == 0);
                }
        }

        /// <summary>
        /// Activates the child and puts it at the parent's origin with no rotation and unit scale.
        /// </summary>
        private void SetParent(GameObject child, GameObject parent)
        {
                child.SetActive(true);
                child.transform.parent = parent.transform;
                child.transform.localPosition = Vector3.zero;
                child.transform.localRotation = Quaternion.identity;
                child.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Affects only the first numBalls balls, up to seven; the others keep their current state.
        /// </summary>
        private void SetActiveBalls(bool active, int numBalls)
        {
                if( numBalls > 0 ) actors["Ball0"].gameObject.SetActive(active);
                if( numBalls > 1 ) actors["Ball1"].gameObject.SetActive(active);
                if( numBalls > 2 ) actors["Ball2"].gameObject.SetActive(active);
                if( numBalls > 3 ) actors["Ball3"].gameObject.SetActive(active);
                if( numBalls > 4 ) actors["Ball4"].gameObject.SetActive(active);
                if( numBalls > 5 ) actors["Ball5"].gameObject.SetActive(active);
                if( numBalls > 6 ) actors["Ball6"].gameObject.SetActive(active);
        }

        /// <summary>
        /// 使用演出ムービーを再生するコルーチン
        /// </summary>
        public IEnumerator PlayUseTokenMovie(int numBalls)
        {
                // The body runs at least once; `replay` is read after each full pass, so clearing
                // it ends the loop after the current pass.
                do
                {
                        // リセット
                        ResetActorsTransform();

                        // 1秒後にメインのコンテンツが飛びあがる
                        actors["WorldTop"].gameObject.SetActive(true);
                        actors["WorldBot"].gameObject.SetActive(false);
                        // iTween.RotateBy values are fractions of a full turn, so 0.5 is half a
                        // turn and -5 is five turns back.
                        iTween.RotateBy(actors["CircleRoot"].gameObject, iTween.Hash("y", 0.5f, "time", 1.0f));
                        iTween.RotateBy(actors["CircleOuter"].gameObject, iTween.Hash("x", 1f, "time", 1.0f));
                        iTween.RotateBy(actors["CircleInner"].gameObject, iTween.Hash("x", -5f, "time", 1.0f));
                        actors["Energy"].PlayParticles(0.0f);

                        // After 0.7 s the scene switches from the top world to the bottom world.
                        yield return new WaitForSeconds(0.7f);
                        actors["WorldTop"].gameObject.SetActive(false);
                        actors["WorldBot"].gameObject.SetActive(true);
                        actors["Twinkle"].ClearAndStopParticles();

                        // LightBotを回転
                        iTween.RotateBy(actors["LightBot"].gameObject, iTween.Hash("y", 1.0f, "time", 20.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

                        actors["effect01"].gameObject.SetActive(false);
                        actors["Energy"].ClearAndStopParticles();

                        // フラッシュをエミット
                        actors["Flash"].particleSystem.Emit(1);

                        // とりあえず手持ち分をアクティベート
                        SetActiveBalls(true, numBalls);

                        // 手持ち分を親参照が動作するようにします
                        if( 1 <= numBalls ) SetParent(actors["Ball0"].gameObject, gameObject);
                        if( 2 <= numBalls ) SetParent(actors["Ball1"].gameObject, gameObject);
                        if( 3 <= numBalls ) SetParent(actors["Ball2"].gameObject, gameObject);
                        if( 4 <= numBalls ) SetParent(actors["Ball3"].gameObject, gameObject);
                        if( 5 <= numBalls ) SetParent(actors["Ball4"].gameObject, gameObject);
                        if( 6 <= numBalls ) SetParent(actors["Ball5"].gameObject, gameObject);
                        if( 7 <= numBalls ) SetParent(actors["Ball6"].gameObject, gameObject);

                        // 指タマのスプラインを実行を開始
                        if( 1 <= numBalls ) actors["Ball0"].FollowSpline(OnBallPathEnd0);
                        if( 2 <= numBalls ) actors["Ball1"].FollowSpline(OnBallPathEnd1);
                        if( 3 <= numBalls ) actors["Ball2"].FollowSpline(OnBallPathEnd2);
                        if( 4 <= numBalls ) actors["Ball3"].FollowSpline(OnBallPathEnd3);
                        if( 5 <= numBalls ) actors["Ball4"].FollowSpline(OnBallPathEnd4);
                        if( 6 <= numBalls ) actors["Ball5"].FollowSpline(OnBallPathEnd5);
                        if( 7 <= numBalls ) actors["Ball6"].FollowSpline(OnBallPathEnd6);

                        // Short gap so the balls lead the camera.
                        yield return new WaitForSeconds(0.1f);

                        // カメラが動き始める
                        actors["Camera"].FollowSpline(null);

                        // The pass waits for the camera path plus half a second before replay is
                        // checked.
                        float duration = actors["Camera"].GetSplineDuration();
                        yield return new WaitForSeconds(duration + 0.5f);
                } while( replay );
        }

        /// <summary>
        /// 使用演出結果を再生
        /// </summary>
        public void PlayUseTokenResult()
        {
                // Jumps straight to the end shot and does not wait for the movie coroutine.
                actors["WorldTop"].gameObject.SetActive(false);
                actors["WorldBot"].gameObject.SetActive(true);

                actors["Camera"].ResetPosition();
                // The camera takes the local pose of the assigned reference transform, so that
                // transform must be set in the inspector.
                actors["Camera"].transform.localPosition = useTokenResultCamPos.localPosition;
                actors["Camera"].transform.localRotation = useTokenResultCamPos.localRotation;

                // 画面が白くフラッシュ
                actors["effect01"].gameObject.SetActive(false);
                // Turning the effect off and then on restarts its activation even when it was
                // already active.
                actors["effect01"].gameObject.SetActive(true);
                iTween.ShakePosition(actors["WorldBot"].gameObject, iTween.Hash("amount", new Vector3(10f, 10f, 10f), "time", 0.3f, "oncomplete", "OnShakeComplete", "oncompletetarget", this.gameObject, "oncompleteparams", "WorldBot"));

                // フラッシュをエミット
                actors["Flash"].particleSystem.Emit(1);

                // Restarts the twinkle particles that PlayUseTokenMovie had cleared.
                actors["Twinkle"].PlayParticles(0);
        }

        /// <summary>
        /// Path-end callbacks: one per ball, differing only in index, so FollowSpline can take a
        /// parameterless method.
        /// </summary>
        private void OnBallPathEnd0()
        {
                actors["Ball0"].gameObject.SetActive(false);
                actors["Impact"].particleSystem.Emit(1);
        }

        private void OnBallPathEnd1()
        {
                actors["Ball1"].gameObject.SetActive(false);
                actors["Impact"].particleSystem.Emit(1);
        }

        private void OnBallPathEnd2()
        {
                actors["Ball2"].gameObject.SetActive(false);
                actors["Impact"].particleSystem.Emit(1);
        }

        private void OnBallPathEnd3()
        {
                actors["Ball3"].gameObject.SetActive(false);
                actors["Impact"].particleSystem.Emit(1);
        }

        private void OnBallPathEnd4()
        {
                actors["Ball4"].gameObject.SetActive(false);
                actors["Impact"].particleSystem.Emit(1);
        }

        private void OnBallPathEnd5()
        {
                actors["Ball5"].gameObject.SetActive(false);
                actors["Impact"].particleSystem.Emit(1);
        }

        private void OnBallPathEnd6()
        {
                actors["Ball6"].gameObject.SetActive(false);
                actors["Impact"].particleSystem.Emit(1);
        }
}
