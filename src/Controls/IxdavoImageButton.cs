/*
 * A WinForms button control that paints one of eight state images, with an optional icon and
 * centred text on top. The eight images are split into a checked set and an unchecked set, each
 * with normal, hover, press and inactive images. The mouse handlers keep _hoverd and _pressed up
 * to date and call Invalidate, and OnPaint then asks GetButtonImage which image fits the current
 * state. When TwoState and AutoCheck are both on, a left release inside the control flips _checked
 * and raises CheckedChange. The Checked setter raises the same event. The control resizes itself
 * to UncheckedNormalImage, and in Circlular style SetCircleRegion clips it to an ellipse; this is
 * reapplied on creation, on resize and when the style changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Zalnodor.Controls
{
    /// <summary>
    /// フォトブックの再生/停止ボタン機能を保持する
    /// </summary>
    public class IxdavoImageButton : Control , IButtonControl
    {
        #region Delegate

        /// <summary>
        /// Has the same shape as EventHandler. Handlers receive the button as sender and a fresh
        /// EventArgs.
        /// </summary>
        public delegate void CheckedChangeEventHandler(object sender, EventArgs e);
        #endregion

        #region EventHandler

        /// <summary>
        /// Raised through OnCheckedChange by the Checked setter, but only when the value actually
        /// changes. It is also raised by the mouse-up toggle in OnMouseUp, which fires every time
        /// it flips the state.
        /// </summary>
        [Category(@"アクション"), Description(@"再生/停止状態イベントを発生します。")]
        public event CheckedChangeEventHandler CheckedChange;
        #endregion

        #region Enum

        /// <summary>
        /// ボタンの当たり判定を設定
        /// </summary>
        public enum ButtonRegionStyles
        {
            /// <summary>
            /// 四角形
            /// </summary>
            Square = 0,

            /// <summary>
            /// 楕円
            /// </summary>
            Circlular = 1
        }

        #endregion

        #region Member

        /// <summary>
        /// ボタンが押下されているかどうかを示す
        /// </summary>
        private bool _pressed;

        /// <summary>
        /// マウスポインタがボタン内に存在するかを示す
        /// </summary>
        private bool _hoverd;

        /// <summary>
        /// アンチェック状態での通常ボタン時の画像
        /// </summary>
        private Image _uncheckedNormalImage;

        /// <summary>
        /// アンチェック状態でのマウスポインタ位置(ON BUTTON)の画像
        /// </summary>
        private Image _uncheckedHoverImage;

        /// <summary>
        /// アンチェック状態でのボタン押下時の画像
        /// </summary>
        private Image _uncheckedPressImage;

        /// <summary>
        /// アンチェック状態での使用不可時の画像
        /// </summary>
        private Image _uncheckedInavtiveImage;


        /// <summary>
        /// チェック状態での通常ボタン時の画像
        /// </summary>
        private Image _checkedNormalImage;

        /// <summary>
        /// チェック状態でのマウスポインタ位置(ON BUTTON)の画像
        /// </summary>
        private Image _checkedHoverImage;

        /// <summary>
        /// チェック状態でのボタン押下時の画像
        /// </summary>
        private Image _checkedPressImage;

        /// <summary>
        /// チェック状態での使用不可時の画像
        /// </summary>
        private Image _checkedInavtiveImage;

        /// <summary>
        /// アイコン時に使用する画像
        /// </summary>
        private Image _iconImage;

        /// <summary>
        /// クリックイベントを発行するかどうか
        /// </summary>
        private bool _allowClick;

        /// <summary>
        /// ２つの状態を表示できるかどうか
        /// </summary>
        private bool _twoState;

        /// <summary>
        /// CHECK/UNCHECK状態を示す
        /// </summary>
        private bool _checked;

        /// <summary>
        /// ボタンの当たり判定スタイルを保持する
        /// </summary>
        private ButtonRegionStyles _buttonRegionStyles;

        /// <summary>
        /// チェック状態を自動的に変化させるかどうかを示す
        /// </summary>
        private bool _autoCheck;

        #endregion

        #region Contructor

        /// <summary>
        /// コンストラクター
        /// </summary>
        public IxdavoImageButton()
            : base()
        {
            // Runs the designer stub first, so the styles and defaults below are applied after it.
            InitializeComponent();

            // Together with AllPaintingInWmPaint and UserPaint, this makes OnPaint do all of the
            // drawing into a back buffer, so swapping images on hover or press does not flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            // This style must be set before BackColor is given Color.Transparent further down,
            // because WinForms rejects a transparent back colour on a control without it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Repaints the whole control after any size change, because the image and icon are
            // stretched to the current bounds.
            SetStyle(ControlStyles.ResizeRedraw, true);

            //初期サイズ
            this.Width = 24;
            // This is only the size used while there is no UncheckedNormalImage; setting that
            // image replaces it with the image's own size.
            this.Height = 24;

            // With AutoCheck on, clicks on a TwoState button flip Checked by themselves.
            this._allowClick = true;
            this._checked = false;
            this._twoState = false;
            this._autoCheck = true;

            //初期値
            this._buttonRegionStyles = ButtonRegionStyles.Square;

            //透過
            this.BackColor = Color.Transparent;
        }

        #endregion

        #region PaintEvent

        /// <summary>
        /// Draws in three layers, in this order: the state image stretched to the full control,
        /// then the icon, then the text. Each later layer covers the one before it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //描画矩形サイズ
            Rectangle paintRect = new Rectangle(0, 0 ,this.Width ,this.Height );

            //描画する画像を取得する
            Image image  = GetButtonImage();

            //画像があれば画像を描画する
            if (image != null)
            {
                // A null result from GetButtonImage leaves only the background visible, because no
                // state falls back to another image.
                e.Graphics.DrawImage(image, paintRect);
            }

            //Iconが存在するば
            if (this.IconImage != null)
            {
                //Icon描画
                Rectangle iconRect = GetDrawIconImageRect(paintRect, this.IconImage);

                // The icon is scaled to fit with its aspect ratio kept, as computed by
                // GetDrawIconImageRect.
                e.Graphics.DrawImage(this.IconImage, iconRect);
            }

            //テキストがある場合文字を描画する
            if (this.Text != null)
            {
                // The text box is inset by one pixel on each side, so a 24x24 button centres its
                // text within a 22x22 box.
                Rectangle drawRc = new Rectangle(1, 1, this.Width - 2, this.Height - 2);

                // NoPrefix shows an '&' literally instead of as a mnemonic underline.
                // PreserveGraphicsClipping keeps the text inside any clip, such as the circular
                // Region.
                TextRenderer.DrawText(e.Graphics, this.Text, this.Font, drawRc, ForeColor,
                   TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter |
                    TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping);
              
            }
        }

        #endregion

        #region MouseEvent

        /// <summary>
        /// Entering switches the image to the hover version, or to the press version if the button
        /// is still held from an earlier press.
        /// </summary>
        protected override void OnMouseEnter(EventArgs eventargs)
        {
            this._hoverd = true;
            Invalidate();

            base.OnMouseEnter(eventargs);
        }

        /// <summary>
        /// Clearing hover also stops the press image from showing, because GetButtonImage needs
        /// both _pressed and _hoverd for it.
        /// </summary>
        protected override void OnMouseLeave(EventArgs eventargs)
        {
            this._hoverd = false;
            Invalidate();

            base.OnMouseLeave(eventargs);
        }

        /// <summary>
        /// When AllowClick is false, nothing here runs: _pressed never becomes true and the
        /// MouseDown event is not raised. This also means OnMouseUp can never toggle Checked.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            if (_allowClick)
            {
                if (mevent.Button == MouseButtons.Left)
                {
                    this._pressed = true;

                    Invalidate();
                }
                base.OnMouseDown(mevent);
            }
        }

        /// <summary>
        /// Hover is worked out again from the bounds on every move. While the button is held, the
        /// pointer is captured, so dragging out clears _hoverd and shows the normal image instead
        /// of the press image. Dragging back in restores the press image.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool state = this.ClientRectangle.Contains(e.X, e.Y);

            // Invalidates only when the hover state actually changes, so plain movement inside the
            // button does not trigger repaints.
            if (state != this._hoverd)
            {
                this._hoverd = state;

                Invalidate();
            }

            base.OnMouseMove(e);
        }


        /// <summary>
        /// A press counts only if it both started on this control (_pressed) and ends inside
        /// ClientRectangle. Otherwise the press is cancelled without a toggle.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Uses a bit test, so the check still passes if other buttons are reported along with
            // Left.
            if ((mevent.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (this.ClientRectangle.Contains(mevent.X, mevent.Y) && this._pressed == true)
                {
                    this._pressed = false;

                    // With TwoState off, or AutoCheck off, the release only ends the press, and
                    // Checked is left to code that sets the property.
                    if (this._twoState && this._autoCheck )
                    {
                        if (this._checked)
                        {
                            this._checked = false;
                        }
                        else
                        {
                            this._checked = true;
                        }

                        // Raised after _checked has already flipped, so handlers read the new
                        // value.
                        OnCheckedChange( new EventArgs());
                    }
                    Invalidate();

                    // The MouseUp event is raised only on this path. A release outside the button,
                    // or one without a matching press, is handled below without raising it.
                    base.OnMouseUp(mevent);
                    return;
                }
            }

            // This branch handles a release outside the control: the press is dropped so the press
            // image stops showing.
            if(mevent.Button == MouseButtons.Left)
            {
                this._pressed = false;

                Invalidate();
            }
        }

        /// <summary>
        /// マウスのクリックイベント(マウスボタンを離したとき)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // When AllowClick is false, Click is swallowed. Otherwise handlers always receive
            // EventArgs.Empty, whatever args this method was given.
            if (_allowClick)
            {
                //クリックイベントを発行する
                base.OnClick(System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// マウスのクリックイベント(Up/Downイベント両方のとき)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // MouseClick follows the same AllowClick gate as Click.
            if (_allowClick)
            {
                base.OnMouseClick(e);
            }
        }

        #endregion

        #region ResizeEvent

        /// <summary>
        /// Whenever UncheckedNormalImage is set, every resize snaps the control back to that
        /// image's size, so the designer or layout cannot stretch it.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this._uncheckedNormalImage != null)
            {
                //画像に合わせたサイズに自動変形
                this.Size = new Size(this._uncheckedNormalImage.Width, this._uncheckedNormalImage.Height);


                //円型のときは円を生成
                if (this._buttonRegionStyles == ButtonRegionStyles.Circlular)
                {
                        // The ellipse is rebuilt here because it is computed from Width and
                        // Height, which may have just changed.
                        SetCircleRegion();
                }

                // Without UncheckedNormalImage, the size is left alone and the ResizeRedraw style
                // takes care of repainting.
                Invalidate();
            }
            base.OnResize(e);
        }

        #endregion

        #region Pravate

        /// <summary>
        /// 呼び出すイメージを取得する
        /// </summary>
        /// <returns></returns>
        private Image GetButtonImage()
        {
            // Picks the image in this order of priority: disabled, then pressed while hovered,
            // then hovered, then normal. The checked set is used only when TwoState and _checked
            // are both true. For example, Checked=true with TwoState=false still uses the
            // unchecked images. If the chosen image is null, the result is null; there is no
            // fallback to another image.
            Image image = null;

            // TwoState decides whether _checked affects the image at all.
            if (this._twoState && this._checked)
            {
                if (!this.Enabled)
                {
                    if (this._checkedInavtiveImage != null)
                    {
                        image = this._checkedInavtiveImage;
                    }
                }
                else
                {
                    // A press without hover shows the normal image, for example after dragging out
                    // while held.
                    if (this._pressed && this._hoverd)
                    {
                        if (this._checkedPressImage != null)
                        {
                            image = this._checkedPressImage;
                        }
                    }
                    else if (this._hoverd)
                    {
                        if (this._checkedHoverImage != null)
                        {
                            image = this._checkedHoverImage;
                        }
                    }
                    else
                    {
                        if (this._checkedNormalImage != null)
                        {
                            image = this._checkedNormalImage;
                        }
                    }
                }
            }
            else
            {
                if (!this.Enabled)
                {
                    if (this._uncheckedInavtiveImage != null)
                    {
                        image = this._uncheckedInavtiveImage;
                    }
                }
                else
                {
                    if (this._pressed && this._hoverd)
                    {
                        if (this._uncheckedPressImage != null)
                        {
                            image = this._uncheckedPressImage;
                        }
                    }
                    else if (this._hoverd)
                    {
                        if (this._uncheckedHoverImage != null)
                        {
                            image = this._uncheckedHoverImage;
                        }
                    }
                    else
                    {
                        if (this._uncheckedNormalImage != null)
                        {
                            image = this._uncheckedNormalImage;
                        }
                    }
                }
            }
            // Returns null when no image has been set for the current state.
            return image;
        }

        /// <summary>
        /// 円にRegionを設定する
        /// </summary>
        private void SetCircleRegion()
        {
            // The ellipse is grown by one pixel on every side, so the outermost edge pixels of the
            // image stay inside the region. Both painting and mouse hit-testing are then limited
            // to this shape.
            GraphicsPath path = new GraphicsPath();

            path.AddEllipse(new Rectangle(-1, -1, this.Width + 2, this.Height + 2));

            // Replaces any earlier Region. The path is only disposed after the Region has been
            // built from it.
            this.Region = new Region(path);
            path.Dispose();
        }


        /// <summary>
        /// 再生モードを変更するイベントを呼び出す
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCheckedChange(EventArgs e)
        {
            // Does nothing when no handler is attached. Subclasses can override it to react before
            // or instead of the event.
            if (this.CheckedChange != null)
            { //イベントを呼び出す
                this.CheckedChange(this, e);
            }
        }

        /// <summary>
        /// アイコンイメージの描画矩形を取得する
        /// </summary>
        /// <param name="buttonRect">ボタン矩形</param>
        /// <param name="drawIconImage">描画アイコンイメージ</param>
        /// <returns>描画矩形</returns>
        private Rectangle GetDrawIconImageRect(Rectangle buttonRect, Image drawIconImage)
        {
            // Fits the icon inside the button inset by 3 pixels, scales it by the side that limits
            // it, and centres it on the button's middle.
            Rectangle rect = Rectangle.Empty; //描画矩形

            //描画領域
            Rectangle clientRect = new Rectangle(3, 3, buttonRect.Width - 6, buttonRect.Height - 6);

            //Rectangleの中心位置を計算
            float buttonRectCenterX = (float)buttonRect.Width / 2;
            // The centre comes from buttonRect, not clientRect. Because the inset is the same on
            // every side, both give the same middle point.
            float buttonRectCenterY = (float)buttonRect.Height / 2;

            //画像の横幅が画像の縦幅より大きいとき
            if (drawIconImage.Width > drawIconImage.Height)
            {
                // For a wide icon, the width fills clientRect. Example: a 24x24 button and a 32x16
                // icon give clientRect (3,3,18,18), a scale of 0.5625, a height of 9 and
                // y=(int)(12-4.5)=7, so the rect is (3,7,18,9).
                float imageSizeFloat = (float)clientRect.Width / drawIconImage.Width;
                float height = drawIconImage.Height * imageSizeFloat;

                //描画矩形を生成
                rect = new Rectangle(clientRect.X , (int)(buttonRectCenterY - (height / 2)),
                        clientRect.Width , (int)height);
            }
            else
            {
                // For a tall or square icon, the height fills clientRect. Example: a 16x16 icon on
                // a 24x24 button gives a scale of 1.125, a width of 18 and x=(int)(12-9)=3, so the
                // rect is (3,3,18,18).
                float imageSizeFloat = (float)clientRect.Height / drawIconImage.Height;
                float width = drawIconImage.Width * imageSizeFloat;

                //描画矩形を生成
                rect = new Rectangle((int)(buttonRectCenterX - (width / 2)), clientRect.Y  ,
                         (int)width, clientRect.Height );
            }

            // The coordinates are cut to whole numbers rather than rounded, so the icon can sit up
            // to one pixel higher or further left than the true centre.
            return rect;
        }

        #endregion

        #region Control Contract

        /// <summary>
        /// Applies the circle once the handle exists, for a control whose image and style were set
        /// before it was created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (this._uncheckedNormalImage != null  && this._buttonRegionStyles == ButtonRegionStyles.Circlular )
            {
                SetCircleRegion();
            }
        }

        #endregion

        #region Property

        #region ボタンイメージ

        /// <summary>
        /// Sets the control's size and, through OnResize, its region too. Setting null keeps the
        /// current size.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"アンチェック状態の通常ボタンイメージを取得/設定します。")]
        public Image UncheckedNormalImage
        {
            get { return this._uncheckedNormalImage; }
            set
            {
                this._uncheckedNormalImage = value;

                if (value != null)
                {
                    //画像に合わせたサイズに自動変形
                    this.Size = new Size(this._uncheckedNormalImage.Width, this._uncheckedNormalImage.Height);
                }

                Invalidate();
            }
        }

        /// <summary>
        /// A null value shows nothing while hovered; the normal image is not used in its place.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"アンチェック状態のホバーボタンイメージを取得/設定します。")]
        public Image UncheckedHoverImage
        {
            get { return this._uncheckedHoverImage; }
            set
            {
                this._uncheckedHoverImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Shown only while the button is pressed and the pointer is over it.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"アンチェック状態の押下ボタンイメージを取得/設定します。")]
        public Image UncheckedPressImage
        {
            get { return this._uncheckedPressImage; }
            set
            {
                this._uncheckedPressImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Used whenever Enabled is false in the unchecked set. A null value leaves the button
        /// blank while disabled.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"アンチェック状態の使用不可ボタンイメージを取得/設定します。")]
        public Image UncheckedInactiveImage
        {
            get { return this._uncheckedInavtiveImage; }
            set
            {
                this._uncheckedInavtiveImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Used only while TwoState and Checked are both true.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"チェック状態の通常ボタンイメージを取得/設定します。")]
        public Image CheckedNormalImage
        {
            get { return this._checkedNormalImage; }
            set
            {
                this._checkedNormalImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Checked-set counterpart of UncheckedHoverImage.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"チェック状態のホバーボタンイメージを取得/設定します。")]
        public Image CheckedHoverImage
        {
            get { return this._checkedHoverImage; }
            set
            {
                this._checkedHoverImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Checked-set counterpart of UncheckedPressImage.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"チェック状態の押下ボタンイメージを取得/設定します。")]
        public Image CheckedPressImage
        {
            get { return this._checkedPressImage; }
            set
            {
                this._checkedPressImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Checked-set counterpart of UncheckedInactiveImage.
        /// </summary>
        [Category(@"ボタンイメージ"), Description(@"チェック状態の使用不可ボタンイメージを取得/設定します。")]
        public Image CheckedInactiveImage
        {
            get { return this._checkedInavtiveImage; }
            set
            {
                this._checkedInavtiveImage = value;
                Invalidate();
            }
        }

        #endregion

        #region アイコンイメージ

        /// <summary>
        /// Drawn on top of the state image whatever the state is, scaled to fit by
        /// GetDrawIconImageRect.
        /// </summary>
        [Category(@"アイコンイメージ"), Description(@"ボタン上に表示するアイコンイメージを取得/設定します。")]
        public Image IconImage
        {
            get { return this._iconImage; }
            set
            {
                this._iconImage = value;
                Invalidate();
            }
        }

        #endregion

        #region 動作

        /// <summary>
        /// When false, MouseDown, Click and MouseClick are not raised, and PerformClick does
        /// nothing either. No repaint is needed because the look does not change.
        /// </summary>
        [Category(@"動作"), Description(@"マウスクリックイベントを発行するかどうかを示します。")]
        public bool AllowClick
        {
            get { return _allowClick; }
            set { _allowClick = value; }
        }

        /// <summary>
        /// Switching this value can change which image set is shown even though Checked stays the
        /// same, so the setter repaints.
        /// </summary>
        [Category(@"動作"), Description(@"2つの状態を表示できるかどうかを示します。")]
        public bool TwoState
        {
            get { return this._twoState; }
            set
            {
                if (this._twoState !=value)
                    {
                    this._twoState = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Circlular builds the ellipse region at once. Square sets Region to null, so the whole
        /// rectangle paints and takes clicks again.
        /// </summary>
        [Category(@"動作"), Description(@"ボタンの有効範囲のスタイルを設定/取得します。")]
        public ButtonRegionStyles RegionStyle
        {
            get { return this._buttonRegionStyles; }
            set
            {
                if ( this._buttonRegionStyles != value)
                {
                    this._buttonRegionStyles = value;

                    switch (this._buttonRegionStyles  )
                    {
                        case ButtonRegionStyles.Circlular:
                            SetCircleRegion();
                            break;
                        default:
                            this.Region = null;
                            break;
                    }
                    Invalidate();
                }
            }
        }

        #endregion

        #region 表示

        /// <summary>
        /// Affects only the toggle in OnMouseUp. It has no effect on setting Checked directly.
        /// </summary>
        [Category(@"表示"), Description(@"チェック状態を自動的に変化させるどうかを示します。")]
        public bool AutoCheck
        {
            get { return this._autoCheck; }
            set { this._autoCheck = value; }
        }

        /// <summary>
        /// Raises CheckedChange even when TwoState is off, but then the image set does not change.
        /// </summary>
        [Category(@"表示"), Description(@"チェックされた状態かどうかを示します。")]
        public bool Checked
        {
            get { return this._checked; }
            set
            {
                if (this._checked != value)
                {
                    this._checked = value;

                    OnCheckedChange(new EventArgs());

                    Invalidate();
                }
            }
        }

        #endregion

        #endregion

        #region IButtonControl メンバ

        /// <summary>
        /// Always reports DialogResult.OK, and assigned values are ignored.
        /// </summary>
        System.Windows.Forms.DialogResult System.Windows.Forms.IButtonControl.DialogResult
        {
            get{return DialogResult.OK ;}
            set{}
        }

        /// <summary>
        /// Left empty, so being the default button of a form does not change how the button looks.
        /// </summary>
        void System.Windows.Forms.IButtonControl.NotifyDefault(bool value)
        {
        }

        /// <summary>
        /// Goes through OnClick, so AllowClick still applies. It does not toggle Checked, because
        /// toggling happens only on a real mouse release.
        /// </summary>
        void System.Windows.Forms.IButtonControl.PerformClick()
        {
            //クリックを発行する
            OnClick(EventArgs.Empty);
        }

        #endregion

        #region InitializeComponent

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless something assigns it, because InitializeComponent adds
            // none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs in every case, so the Control's own resources are released
            // whether or not components exists.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // IxdavoImageButton
            // 
            this.ResumeLayout(false);

        }

        #endregion
    }
}
