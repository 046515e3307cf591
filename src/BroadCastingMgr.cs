/*
 * Keeps a capped history of chat and broadcast lines plus one pending message that UI code takes
 * once. It also defers three kinds of pop-up: unclaimed-item notices, daily banners and a
 * review-reward message. The component is reached through the lazy `instance` property. Update
 * calls the `ShowMessage` multicast delegate every frame; handlers subscribe when a pop-up is
 * requested and unsubscribe once their dialog has been shown. Daily banners are checked each frame
 * only after `InitDailyBanner` has finished and cleared `ComplateDailyBanner`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DS.Templates;
using DS_ServerClient;

/// <summary>
/// チャットメッセージ種類
/// </summary>
public enum BroadCastingType
{
        /// <summary>
        /// 何もない
        /// </summary>
        NONE = 0,
        /// <summary>
        /// チャンネルメッセージ、チャットのON/OFF設定に関係なく表示
        /// </summary>
        CHANNEL = 1,
        /// <summary>
        /// ゲーム内一斉メッセージ、チャットのON/OFF設定に関係なく表示
        /// </summary>
        BROADCAST = 2,
        /// <summary>
        /// ゲーム内チャットメッセージ、チャットがオフでなければ表示
        /// </summary>
        CHAT = 3,
        /// <summary>
        /// 通知メッセージ、常に表示
        /// </summary>
        NOTIFY = 4,
}

/// <summary>
/// Per-frame polling here keeps retrying each pending pop-up until the UI is free, instead of
/// showing it at the moment it is requested.
/// </summary>
public class BroadCastingMgr : MonoBehaviour
{ 
        #region 固有型
        /// <summary>
        /// Parameterless so Update can call the whole handler chain without knowing which pop-ups
        /// are waiting.
        /// </summary>
        private delegate void delShowMessage();
        #endregion

        #region 共有メンバ変数
        /// <summary>
        /// Cached by the `instance` getter; stays null until the first access.
        /// </summary>
        private static BroadCastingMgr mInstance;
        /// <summary>
        /// History cap: once the queue holds this many lines, each new line pushes out the oldest.
        /// </summary>
        private const int BroadCastingMaxSize = 40;
        /// <summary>
        /// Capacity is one over the cap because AddMessage enqueues before trimming, so the queue
        /// briefly holds 41 entries.
        /// </summary>
        private Queue<string> m_BroadCasting = new Queue<string>(BroadCastingMaxSize + 1);
        /// <summary>
        /// Pending-message slot; NONE means nothing is waiting, which is what `Dirty` reports.
        /// </summary>
        private BroadCastingType m_LastMessageType = BroadCastingType.NONE;
        /// <summary>
        /// Text paired with `m_LastMessageType`; GetNotShownMessage resets both together.
        /// </summary>
        private string m_LastMessage = string.Empty;
        /// <summary>
        /// Handlers are added by GiveUnreceivedItem and SetReviewStoneProvide, and each handler
        /// removes itself after showing its dialog.
        /// </summary>
        private delShowMessage ShowMessage;
        #endregion

        #region 非共有メンバ変数
        #region アイテム受け取りメッセージ
        /// <summary>
        /// キャラメッセージを出し始めた時間
        /// </summary>
        private float GiveMessageTime = 0.0f;
        /// <summary>
        /// アイテム受け取りの待ち時間(秒)
        /// </summary>
        private float GiveMessageTimeIntervel = 2;
        /// <summary>
        /// 未受け取りのアイテム
        /// </summary>
        private List<DropItem> UnreceivedItem = new List<DropItem>();
        #endregion

        #region デイリーバナー
        /// <summary>
        /// デイリーバナーフラグ
        /// </summary>
        public int DailyBannerValue;
        /// <summary>
        /// デイリーバナーチェック完了
        /// </summary>
        private bool ComplateDailyBanner = true;
        #endregion

        #region レビューしてくれたらお金と石をプレゼントメッセージ
        /// <summary>
        /// Time.time when the review reward was requested; zero means no request, which
        /// OnApplicationPause and ShowStoneProvideMessage both check.
        /// </summary>
        private float StoneProvideTime = 0.0f;
        /// <summary>
        /// レビュー位置に戻ってきたようなタイミング
        /// </summary>
        private bool CheckShowStoneProvide = false;
        /// <summary>
        /// メッセージ表示の待ち時間(秒)
        /// </summary>
        private float StoneProvideTimeIntervel = 1;
        #endregion
        #endregion

        #region プロパティ
        /// <summary>
        /// Returns the cached component, or else the first one found in the scene, or else a new
        /// one on a fresh GameObject.
        /// </summary>
        public static BroadCastingMgr instance
        {
                get
                {
                        if( mInstance == null )
                        {
                                mInstance = (BroadCastingMgr)FindObjectOfType( typeof( BroadCastingMgr ) );
                                if( mInstance == null )
                                {
                                        GameObject Obj = new GameObject( "_BroadCastingMgr" );
                                        // Keeps the created object alive across scene loads, so
                                        // the queue and pending pop-ups survive scene changes.
                                        DontDestroyOnLoad( Obj );
                                        mInstance = Obj.AddComponent< BroadCastingMgr >();
                                }
                        }

                        return mInstance;
                }
        }
    
        /// <summary>
        /// Returns a copy of the history in arrival order, oldest first; changing the array does
        /// not change the queue.
        /// </summary>
        public string[] GetContent()
        {
                return m_BroadCasting.ToArray();
        }

        /// <summary>
        /// True from the time AddMessage accepts a message as pending until GetNotShownMessage
        /// takes it.
        /// </summary>
        public bool Dirty
        {
                get
                {
                        return m_LastMessageType != BroadCastingType.NONE;
                }
        }
        #endregion

        #region 関数
        #region Monoビヘイビア
        /// <summary>
        /// Both checks run every frame; each callee decides for itself whether the UI is ready.
        /// </summary>
        private void Update()
        {
                // メッセージ表示の関数が指定されていれば、呼び出し続けろ
                if( ShowMessage != null )
                        ShowMessage();

                // デイリーバナーチェックが完了していなければチェックする
                if( !ComplateDailyBanner )
                        ShowDailyBanner();
        }

        //アクセス方法を変えたせいで、瞬間はほとんどありえないが、念のための対応。
        private void OnApplicationQuit()
        {
                // Drops the static reference so a later `instance` access runs the lookup again
                // instead of returning this component.
                mInstance = null;
                System.GC.Collect();
        }
        #endregion

        #region フィールド関数
        /// <summary>
        /// Every message goes into the history whatever its type. Only some become the pending
        /// message, and the text that was stored is returned. For example, with 40 lines held, a
        /// 41st enqueue is followed by one Dequeue, which brings the count back to 40.
        /// </summary>
        public string AddMessage( string p_BroadCastingMsg, BroadCastingType p_Type )
        {
                if(p_Type == BroadCastingType.NOTIFY) {
                        // NOTIFY text is wrapped in colour markup before storing, so both history
                        // and pending slot hold the coloured version.
                        p_BroadCastingMsg= string.Format("[00ff00]{0}[-]", p_BroadCastingMsg);
                }

                m_BroadCasting.Enqueue(p_BroadCastingMsg);

                if (m_BroadCasting.Count > BroadCastingMaxSize) {
                        m_BroadCasting.Dequeue();
                }

                // 表示するメッセージ条件を満たすか
                bool bShowMessage = false;
                // A pending NOTIFY is never replaced by BROADCAST, CHAT or CHANNEL, but a NOTIFY
                // replaces anything. CHAT also needs the chat option switched on. For example, if
                // a BROADCAST arrives while a NOTIFY is waiting, it is kept in history only, and
                // the NOTIFY stays pending until it is fetched.
                switch(p_Type){
                case BroadCastingType.BROADCAST:
                        if (m_LastMessageType != BroadCastingType.NOTIFY){
                                bShowMessage = true;
                        }
                        break;
                case BroadCastingType.CHAT:
                        if (m_LastMessageType != BroadCastingType.NOTIFY && OptionData.Instance.Chatting){
                                bShowMessage = true;
                        }
                        break;
                // CHANNEL becomes the pending message unless a NOTIFY one is waiting; NONE never
                // becomes pending.
                case BroadCastingType.CHANNEL:
                        if (m_LastMessageType != BroadCastingType.NOTIFY){
                                bShowMessage = true;
                        }
                        break;
                case BroadCastingType.NOTIFY:
                        bShowMessage = true;
                        break;
                }

                if(bShowMessage){
                        m_LastMessage = p_BroadCastingMsg;
                        m_LastMessageType = p_Type;
                }

                return p_BroadCastingMsg;
        }

        /// <summary>
        /// Takes the pending message and resets the slot, so a second call returns an empty string
        /// and NONE until AddMessage accepts another.
        /// </summary>
        public void GetNotShownMessage(out string p_Message, out BroadCastingType p_MessageType)
        {
                p_Message = m_LastMessage;
                p_MessageType = m_LastMessageType;
                m_LastMessage = string.Empty;
                m_LastMessageType = BroadCastingType.NONE;
        }
        #endregion

        #region 未受け取りのアイテム
        /// <summary>
        /// 未受け取りアイテムの登録
        /// </summary>
        /// <param name="p_UnreceivedItem">未受け取りアイテム</param>
        public void GiveUnreceivedItem(DropItem p_UnreceivedItem)
        {
                // Each call restarts the wait, so the dialog appears only after
                // GiveMessageTimeIntervel has passed since the latest item. Removing the handler
                // before adding it keeps exactly one subscription however many items arrive.
                UnreceivedItem.Add(p_UnreceivedItem);

                // 受け取りメッセージ出力開始時間の記録
                GiveMessageTime = Time.time;

                // 受け取りメッセージ出力開始
                ShowMessage -= ShowGiveMessage;
                ShowMessage += ShowGiveMessage;
        }

        /// <summary>
        /// 受け取りメッセージを作成
        /// </summary>
        private string CreateGiveMessage()
        {
                // 未受け取りのがなければキャラメッセージ表示の関数から抜ける
                if (UnreceivedItem.Count == 0)
                        return string.Empty;

                // 未受け取り分だけ受け取りメッセージを表示
                StringBuilder ItemListBuilder = new StringBuilder();
                // At most five names are listed. `count` is checked after each append, so the
                // fifth name makes it 5, which adds " ... " and stops the loop. With seven items,
                // five names appear and the total passed to the format is still 7.
                string nameWithColor = string.Empty;
                int count = 0;
                foreach(DropItem ReceivedItem in UnreceivedItem)
                {
                        if (ReceivedItem.Type == DropItemType.ITEM)
                        {
                                // Items take the first table row for the id and are coloured by
                                // grade; any other drop type is looked up as a pet and gets a
                                // fixed colour.
                                Item_Data Item = DSTableDB.Item.SelectByID( ReceivedItem.Id )[ 0 ];
                                string Color = DSUtil.GetItemGradeColor(DSUtil.ParseEnum<ItemGrade>(Item.GRADE));
                                string Name = DSUtil.OutputString( Item.STRING_NAME, StringTableType.ITEM );
                                nameWithColor = string.Format("{0}{1}[-]", Color, Name);
                        }
                        else
                        {
                                Pet_Data Pet = DSTableDB.Pet.SelectByID( ReceivedItem.Id )[ 0 ];
                                string Name = DSUtil.OutputString( Pet.STRING_NAME, StringTableType.NORMAL );
                                nameWithColor = string.Format("[ffb464]{0}[-]", Name);
                        }
                        ItemListBuilder.AppendFormat("[{0}]", nameWithColor);
                        count++;
                        if (count > 4) {
                                ItemListBuilder.Append(" ... ");
                                break;
                        }

                        ItemListBuilder.Append(" ");
                }
        
                // The localised template receives the name list as {0} and the full unclaimed
                // count as {1}.
                string Ret = string.Format( DSUtil.OutputString( "GIVE_UNRECEIVED_ITEM", StringTableType.UI ), ItemListBuilder.ToString(), UnreceivedItem.Count );
                return Ret;
        }

        /// <summary>
        /// キャラメッセージをユーザーに表示（デリゲート）
        /// </summary>
        private void ShowGiveMessage()
        {
                // メッセージを出してなければ終了
                if(GiveMessageTime == 0 || GiveMessageTime + (GiveMessageTimeIntervel * Time.timeScale) > Time.time)
                        return;

                // 他のダイアログが表示されていそうな場合はまた次のタイミングに
                if( GALRALIX.UI.IsShowAnyDialog() ) return;

                // ロビー画面で表示されたのでここで終了
                GALRALIX.UI.ShowDialog( UIDialog.Type.OK, CreateGiveMessage(), true );
                // The unclaimed list is cleared here, so later pop-ups list only newer items.
                UnreceivedItem.Clear();
                // Reached only once the scaled wait has passed and no other dialog is open;
                // earlier frames return and retry. Removing the handler ends the per-frame
                // retries.
                ShowMessage -= ShowGiveMessage;
        }
        #endregion

        #region デイリーバナー
        /// <summary>
        /// デイリーバナー情報の初期化
        /// </summary>
        public IEnumerator InitDailyBanner()
        {
                // Without the tutorial flag nothing is loaded and `ComplateDailyBanner` stays
                // true, so Update never checks banners.
                if( !PlayerData.Instance.GetTutorialFlag( TutorialType.GACHA ) ) yield break;

                List<Texture> BannerTextureList = new List<Texture>();
                List<string> BannerFileList = new List<string>();

                // UIi3DBannerで使用しているバナーURL配列から取得
                for( int BannerIndex = 0; BannerIndex < 5; BannerIndex++ )
                {
                        // Banner slot `BannerIndex` is enabled when bit 2^index is set. For
                        // example, DailyBannerValue 5 has bits 1 and 4 set, so slots 0 and 2 are
                        // used and their URL keys end in 1 and 3.
                        int BannerValue = (int)Math.Pow( 2.0f, BannerIndex );
                        if( (DailyBannerValue & BannerValue) > 0 )
                        {               
                                string ImageUrl = string.Format( "{0}/{1}", UIBanner.PatcherPathURL, DSTableDB.Url.rowsByID["SALEBANNERIMAGE" + (BannerIndex + 1)].URL );
                                BannerFileList.Add( ImageUrl );
                        }
                }

                // バナー画像取得
                foreach( string FileName in BannerFileList )
                {
                        // Downloads run one after another. On error a null texture is added, so
                        // BannerTextureList stays index-aligned with BannerFileList.
                        WWW ImageFileWWW = new WWW( FileName );
                        yield return ImageFileWWW;
                        if( ImageFileWWW.error != null )
                        {
                                BannerTextureList.Add( null );
                                continue;
                        }

                        BannerTextureList.Add( ImageFileWWW.texture );
                }

                // オプションデータ内のバナー情報初期化
                if( OptionData.Instance.DailyBannerList == null )
                {
                        // Saved options may hold no list yet.
                        OptionData.Instance.DailyBannerList = new List<DailyBannerOption>();
                }

                // The saved list is resized to the number of enabled banners, either by appending
                // new entries or by cutting off the extras. Entries are matched by position, not
                // by URL.
                if( BannerFileList.Count > OptionData.Instance.DailyBannerList.Count )
                {
                        for( int BannerIndex = OptionData.Instance.DailyBannerList.Count; BannerIndex < BannerFileList.Count; BannerIndex++ )
                        {
                                OptionData.Instance.DailyBannerList.Add( new DailyBannerOption( BannerIndex, BannerFileList[ BannerIndex ], BannerTextureList[ BannerIndex ] ) );
                        }
                }
                else if( BannerFileList.Count < OptionData.Instance.DailyBannerList.Count )
                {
                        OptionData.Instance.DailyBannerList.RemoveRange( BannerFileList.Count, OptionData.Instance.DailyBannerList.Count - BannerFileList.Count );
                }

                // Every kept entry is marked not shown and gets the fresh texture. When the URL at
                // a position has changed, its stored day is cleared so an earlier day setting does
                // not hide the new banner.
                for( int BannerIndex = 0; BannerIndex < BannerFileList.Count; BannerIndex++ )
                {
                        DailyBannerOption DailyBanner = OptionData.Instance.DailyBannerList[ BannerIndex ];
                        DailyBanner.ShownBanner = false;
                        DailyBanner.BannerTexture = BannerTextureList[ BannerIndex ];

                        if( DailyBanner.ResourceName != BannerFileList[ BannerIndex ] )
                        {
                                DailyBanner.ResourceName = BannerFileList[ BannerIndex ];
                                DailyBanner.ToggleCheckDay = 0;
                        }
                }

                // Set last, so Update starts showing banners only after all downloads and list
                // updates are done.
                ComplateDailyBanner = false;
        }

        /// <summary>
        /// デイリーバナーの表示
        /// </summary>
        private void ShowDailyBanner()
        {
                // ダンジョン後はチェックしないように
                if( GALRALIX.UI.GetCurrentPage() != "Inn" ) return;

                //デイリーバナーを表示できる状態でなければ飛ばす
                if( GALRALIX.UI.IsShowAnyDialog() || UIWebViewPage.GetVisible() || GALRALIX.UI.IsShowConnecting() ) return;

                // みつからなかったら-1
                int showDialogIndex = -1;
                // Only the day of the month is compared with each entry's ToggleCheckDay; an entry
                // whose value equals today's day is skipped.
                int NowDay = DateTime.Now.Day;

                // Walks entries in order and hands the first one that is neither flagged shown nor
                // marked for today to the banner dialog, together with its index.
                for( int Index = 0; Index < OptionData.Instance.DailyBannerList.Count; Index++ )
                {
                        DailyBannerOption DailyBanner = OptionData.Instance.DailyBannerList[ Index ];

                        //一度表示したなら飛ばす
                        if( DailyBanner.ShownBanner )
                                continue;

                        //Now(現在日時) = ToggleCheckTime + 1Day なら飛ばす
                        if( NowDay == DailyBanner.ToggleCheckDay )
                                continue;

                        // The stored day is cleared when the banner is sent to the dialog.
                        DailyBanner.ToggleCheckDay = 0;

                        UISystemPage.Instance.DialogBanner.ShowDialog(
                                DailyBanner.BannerTexture,
                                UIDialog_Banner.Type.DAILY_EVENT, Index );

                        // 画像の破棄、新たにボタンが押されたときに取りにいく
                        DailyBanner.BannerTexture = null;
                        // At most one banner is opened per call; the next frame's call moves on
                        // once the dialog checks above allow it.
                        showDialogIndex = Index;
                        break;
                }

                // バナーは一度全て見た
                if( showDialogIndex < 0 )
                {
                        // No entry qualified, so banner checking stops until InitDailyBanner runs
                        // again.
                        ComplateDailyBanner = true;
                }
        }
        #endregion

        #region レビューしてくれたらお金と石をプレゼントメッセージ
        /// <summary>
        /// The review message becomes eligible only after the app is paused following a
        /// SetReviewStoneProvide call.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
                if(pause && StoneProvideTime != 0)
                {
                        CheckShowStoneProvide = true;
                }
        }

        /// <summary>
        /// Starts the timer and subscribes the handler; nothing shows until OnApplicationPause has
        /// set CheckShowStoneProvide.
        /// </summary>
        public void SetReviewStoneProvide()
        {
                StoneProvideTime = Time.time;

                ShowMessage += ShowStoneProvideMessage;
        }

        /// <summary>
        /// 石プレゼントメッセージをユーザーに表示（デリゲート）
        /// </summary>
        private void ShowStoneProvideMessage()
        {
                // Three gates must all pass: a pause has happened, the scaled one-second wait has
                // passed, and no dialog is open. Until then the handler returns and runs again
                // next frame.
                if(!CheckShowStoneProvide) return;

                // メッセージを出してなければ終了
                if(StoneProvideTime == 0 || StoneProvideTime + (StoneProvideTimeIntervel * Time.timeScale) > Time.time)
                        return;

                // 他のダイアログが表示されていそうな場合はまた次のタイミングに
                if( GALRALIX.UI.IsShowAnyDialog() ) return;

                // The text comes from the UI string table; the handler then unsubscribes itself so
                // the message shows once.
                GALRALIX.UI.ShowSimpleDialog(DSUtil.OutputString( "REVIEW_STONE_PROVIDE_MESSAGE", StringTableType.UI ));

                // 自信（デリゲート）を削除
                ShowMessage -= ShowStoneProvideMessage;
        }
        #endregion

        #endregion
}
