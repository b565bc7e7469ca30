/*
 * Wraps a private DataGridView subclass in a user control. Columns get text or image headers,
 * which the control draws itself along with an optional filter button, and a press on that button
 * becomes a FilterButtonMouseClick event instead of the grid's normal header click. Each column
 * added through AddColumn gets a matching ArrayList entry in aryColumnInfo. Painting, hit testing
 * and the column queries read that entry by column index, so entries and grid columns must stay in
 * the same order. Row selection is mirrored into each row's boolean Tag, so a multi-row selection
 * survives a press on one of its rows, and SelectedRows re-applies those Tags before returning.
 * Most other members forward to the inner grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace SelsaTro
{
    /// <summary>
    /// Callers reach the inner grid only through the members below. Columns must be added through
    /// AddColumn rather than through Columns.Add, so that every grid column has an aryColumnInfo
    /// entry before its header is painted or clicked.
    /// </summary>
    public class SelsaTro : UserControl
    {
        #region フィールド

        /// <summary>列の初期幅</summary>
        private const int cCOLUMNWIDTH = 100;
        /// <summary>フィルタ開始位置</summary>
        private const int cFILTERHEIGHTSTART = 20;
        /// <summary>フィルタ終了位置</summary>
        private const int cFILTERHEIGHTEND = 36;

        /// <summary>フィルタボタン表示（可／不可）</summary>
        private bool blnFilterVisible;
        /// <summary>フィルタボタンクリック判定する</summary>
        private bool blnFilterButtonClickF;
        /// <summary>ドラッグ＆ドロップによる列の入替（許／不許）</summary>
        private bool blnAllowUserToOrderColumns;

        #endregion

        #region フィールド（列情報）

        /// <summary>列情報</summary>
        private System.Collections.ArrayList aryColumnInfo = new ArrayList();

        #endregion

        #region フィールド（グリッド情報）

        #region Graphics用画像

        /// <summary>条件(AND)エリアイメージ画像</summary>
        private System.Drawing.Bitmap bmpConditionTrueOff;
        /// <summary>条件(AND)エリアイメージ画像</summary>
        private System.Drawing.Bitmap bmpConditionTrueOn;
        /// <summary>条件(OR)エリアイメージ画像</summary>
        private System.Drawing.Bitmap bmpConditionFalseOff;
        /// <summary>条件(OR)エリアイメージ画像</summary>
        private System.Drawing.Bitmap bmpConditionFalseOn;

        #endregion

        #region データグリッド関連

        /// <summary>オリジナル</summary>
        private Boolean original;
        /// <summary>マウスボタン種別（右クリック時のポップアップ取得に使用）</summary>
        private MouseButtons mbMouseButton;
        /// <summary>
        /// Number of rows the grid reported as selected at the last recount in
        /// dataGridView1_SelectionChanged. SelectedRows skips its Tag re-selection when this is 1
        /// or less.
        /// </summary>
        private int numOfSelected;
        /// <summary>
        /// The most recently added external SelectionChanged handler. SelectedRows detaches it
        /// while it sets Selected on rows, so the re-selection is not reported to it.
        /// </summary>
        private EventHandler evntSelectionChanged;
        /// <summary>
        /// Cleared by SelectedRows while it re-selects rows. This makes the internal
        /// SelectionChanged handler return early instead of recounting and overwriting the Tags
        /// being applied.
        /// </summary>
        private bool enableEvent = true;
        /// <summary>
        /// Row index under the last press that landed on an already-selected row in a multi-row
        /// selection; set in dataGridView1_MouseDown.
        /// </summary>
        private int downRowIndex = -1;
        /// <summary>
        /// Set whenever any row's Tag is rewritten. SelectedRows re-applies Tags only while this is
        /// true and then clears it, so repeated reads with no selection change in between return
        /// the grid's collection directly.
        /// </summary>
        private bool tagChange = true;
        /// <summary>
        /// Screen position seen by the previous InvalidateDataGridView call. int.MinValue in a
        /// coordinate means there is no earlier value, so the first call only records a position.
        /// </summary>
        private Point _oldFormScreen = new Point(int.MinValue, int.MinValue);

        #endregion

        #endregion

        #region コンポーネント

        /// <summary>
        /// Designer container that owns imageList1; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The hosted grid, docked to fill the control. Its header clicks pass through
        /// OnColumnHeaderMouseClick before the base handling runs.
        /// </summary>
        private CustomDataGridView dataGridView1;
        /// <summary>
        /// Holds the four filter button images, which SelsaTro_Load reads by position.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;

        #endregion

        #region パブリックプロパティ

        /// <summary>列数</summary>
        [Browsable(false)]
        public int ColumnCount
        {
            get { return dataGridView1.ColumnCount; }
        }

        /// <summary>列コレクション</summary>
        [Browsable(false)]
        public DataGridViewColumnCollection Columns
        {
            get { return dataGridView1.Columns; }
        }

        /// <summary>現在セル</summary>
        [Browsable(false)]
        public DataGridViewCell CurrentCell
        {
            get { return dataGridView1.CurrentCell; }
            set { dataGridView1.CurrentCell = value; }
        }

        /// <summary>現在の行と列のインデックス</summary>
        [Browsable(false)]
        public Point CurrentCellAddress
        {
            get { return dataGridView1.CurrentCellAddress; }
        }

        /// <summary>カレント行</summary>
        [Browsable(false)]
        public DataGridViewRow CurrentRow
        {
            get { return dataGridView1.CurrentRow; }
        }

        /// <summary>新規行のインデックス</summary>
        [Browsable(false)]
        public int NewRowIndex
        {
            get { return dataGridView1.NewRowIndex; }
        }

        /// <summary>行数</summary>
        [Browsable(false)]
        public int RowCount
        {
            get { return dataGridView1.RowCount; }
        }

        /// <summary>行コレクション</summary>
        [Browsable(false)]
        public DataGridViewRowCollection Rows
        {
            get { return dataGridView1.Rows; }
        }

        /// <summary>選択されているセルのコレクション</summary>
        [Browsable(false)]
        public DataGridViewSelectedCellCollection SelectedCells
        {
            get { return dataGridView1.SelectedCells; }
        }

        /// <summary>選択されている列のコレクション</summary>
        [Browsable(false)]
        public DataGridViewSelectedColumnCollection SelectedColumns
        {
            get { return dataGridView1.SelectedColumns; }
        }

        /// <summary>カレントセルが編集モードかを判定する（ture：編集モード、false：非編集モード）</summary>
        [Browsable(false)]
        public Boolean IsCurrentCellInEditMode
        {
            get { return dataGridView1.IsCurrentCellInEditMode; }
        }

        /// <summary>選択されている行のコレクション</summary>
        [Browsable(false)]
        public DataGridViewSelectedRowCollection SelectedRows
        {
            get
            {
                // Fast path: the grid's own selection is returned unchanged when no Tag has
                // changed since the last read, or when the last recount saw at most one selected
                // row.
                if (!this.tagChange || this.numOfSelected <= 1)
                {
                    return dataGridView1.SelectedRows;
                }
                // Clearing tagChange first means the re-selection below runs once per selection
                // change. With enableEvent false, the internal SelectionChanged handler returns
                // without recounting while rows are re-selected.
                this.tagChange = false;
                this.enableEvent = false;

                // The stored external handler is removed for the duration of the loop, so callers
                // are not told about selections this getter restores.
                if (this.evntSelectionChanged != null)
                {
                    dataGridView1.SelectionChanged -= new System.EventHandler(this.evntSelectionChanged);
                }
                // Rows whose Tag is true but which the grid no longer marks Selected are selected
                // again; no row is deselected here. The bool cast needs every row to carry a bool
                // Tag, which dataGridView1_RowsAdded sets. Example: with Tags true on rows 2, 3
                // and 4 while the grid marks only row 3, rows 2 and 4 are selected here and the
                // returned collection holds all three.
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if ((bool)row.Tag && !row.Selected)
                    {
                        row.Selected = true;
                    }
                }
                // Reattached under the same null test as the detach above, so the handler stays
                // subscribed exactly once.
                if (this.evntSelectionChanged != null)
                {
                    dataGridView1.SelectionChanged += new System.EventHandler(this.evntSelectionChanged);
                }

                this.enableEvent = true;
                return dataGridView1.SelectedRows;
            }
        }

        /// <summary>二値列を並べ替えるときに使用する列を格納する列</summary>
        [Browsable(false)]
        public DataGridViewColumn SortedColumn
        {
            get { return dataGridView1.SortedColumn; }
        }

        /// <summary>列の並び替えを示す順序（昇降）</summary>
        [Browsable(false)]
        public SortOrder SortOrder
        {
            get { return dataGridView1.SortOrder; }
        }

        /// <summary>選択モード</summary>
        [ReadOnly(true)]
        public DataGridViewSelectionMode SelectionMode
        {
            // Full-row selection is set in InitializeComponent, and no setter is exposed here.
            get { return dataGridView1.SelectionMode; }
        }

        /// <summary>グリッド線の色</summary>
		public Color GridColor
		{
			get { return dataGridView1.GridColor; }
			set { dataGridView1.GridColor = value; }
		}
        
        /// <summary>既定セルのスタイルを取得</summary>
		public DataGridViewCellStyle DefaultCellStyle
		{
			get { return dataGridView1.DefaultCellStyle; }
			set { dataGridView1.DefaultCellStyle = value; }
		}

        /// <summary>行のサイズが調整される方法を取得または設定</summary>
        public DataGridViewAutoSizeRowsMode AutoSizeRowsMode
        {
            get { return dataGridView1.AutoSizeRowsMode; }
            set { dataGridView1.AutoSizeRowsMode = value; }
        }

        /// <summary>列ヘッダーのセルの境界スタイルを取得または設定</summary>
        public DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
        {
            get { return dataGridView1.ColumnHeadersBorderStyle; }
            set { dataGridView1.ColumnHeadersBorderStyle = value; }
        }

        /// <summary>セルの境界スタイル</summary>
        public DataGridViewCellBorderStyle CellBorderStyle
        {
            get { return dataGridView1.CellBorderStyle; }
            set { dataGridView1.CellBorderStyle = value; }
        }

        /// <summary>行見出しセルの表示可（ture：表示可、false：表示しない）</summary>
        [ReadOnly(true)]
        public Boolean RowHeadersVisible
        {
            // Row headers are turned off in InitializeComponent, and no setter is exposed here.
            get { return dataGridView1.RowHeadersVisible; }
        }

        /// <summary>コントロールの用途が入力フォーカスを受け取ったかどうかを判定する（ture：フォーカスあり、false：フォーカスなし）</summary>
        [ReadOnly(true), Browsable(false)]
        public override Boolean Focused
        {
            // Reports the inner grid's focus, because the grid covers the whole control and is
            // what takes input.
            get { return dataGridView1.Focused; }
        }

        /// <summary>コントロールの表示された部分の先頭にある行のインデックスを取得または設定</summary>
        [ReadOnly(true), Browsable(false)]
        public int FirstDisplayedScrollingRowIndex
        {
            get
            {
                return dataGridView1.FirstDisplayedScrollingRowIndex;
            }
            set
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = value;
            }
        }

        /// <summary>列ヘッダーセルの高さ</summary>
        [ReadOnly(true), Browsable(true)]
        public int ColumnHeadersHeight
        {
            // Read-only here because dataGridView1_Paint rewrites the height to 22 or 40 on every
            // paint, depending on FilterVisible.
            get { return dataGridView1.ColumnHeadersHeight; }
        }

        /// <summary>セルのツールヒントが有効か</summary>
        public bool ShowCellToolTips
        {
            get
            {
                return dataGridView1.ShowCellToolTips;
            }
            set
            {
                dataGridView1.ShowCellToolTips = value;
            }
        }

        #endregion

        #region 初期化

        /// <summary>
        /// Grid settings and internal handlers are set up by InitializeComponent. The filter button
        /// images are loaded later, on the Load event.
        /// </summary>
        public SelsaTro()
        {
            InitializeComponent();
        }

        #endregion

        #region パブリックメソッド

        /// <summary>列追加（テキスト表示、デフォルト幅）</summary>
        /// <param name="strHeaderText">テキスト</param>
        public void AddColumn(string strHeaderText)
        {
            // Uses the default width of 100, with the filter on and column type 0.
            AddColumn(strHeaderText, cCOLUMNWIDTH);
        }

        /// <summary>列追加（テキスト表示、幅指定）</summary>
        /// <param name="strHeaderText">テキスト</param>
        /// <param name="intColumnWidth">列幅</param>
        public void AddColumn(string strHeaderText, int intColumnWidth)
        {
            // The shorter text overloads pass filter on, column type 0 and true for the three
            // flags.
            AddColumn(strHeaderText, intColumnWidth, true, 0, true, true, true);
        }

		/// <summary>列追加（テキスト表示、デフォルト幅、オートフィルタあり）</summary>
		/// <param name="strHeaderText">テキスト</param>
		/// <param name="blnFilterF">オートフィルタの使用の可／不可</param>
        public void AddColumn(string strHeaderText, Boolean blnFilterF)
        {
            AddColumn(strHeaderText, cCOLUMNWIDTH, blnFilterF, 0, true, true, true);
        }

        /// <summary>列追加（ヘッダーはテキスト表示）</summary>
        /// <param name="strHeaderText">テキスト</param>
        /// <param name="intColumnWidth">列幅</param>
        /// <param name="intColumnType">列財産</param> 
        /// <param name="SizeF">サイズ調整の</param>
        /// <param name="UserToOrder">並替許可</param>
        /// <param name="FilterShowF">画像</param>
        public void AddColumn(string strHeaderText, int intColumnWidth, int intColumnType, Boolean SizeF, Boolean UserToOrder, Boolean FilterShowF)
        {
            // Unlike the shorter overloads, this one passes false for the filter state, so the
            // column starts out drawing the bmpConditionFalse image pair.
            AddColumn(strHeaderText, intColumnWidth, false, intColumnType, SizeF, UserToOrder, FilterShowF);
        }

        /// <summary>列追加（ヘッダーはテキスト表示）</summary>
        /// <param name="strHeaderText">テキスト</param>
        /// <param name="intColumnWidth">列幅</param>
        /// <param name="blnFilterF">オートフィルタの使用の可／不可</param>
        /// <param name="intColumnType">列財産</param> 
        /// <param name="SizeF">サイズ調整の</param>
        /// <param name="UserToOrder">並替許可</param>
        /// <param name="FilterShowF">画像</param>
        public void AddColumn(string strHeaderText, int intColumnWidth, Boolean blnFilterF, int intColumnType, Boolean SizeF, Boolean UserToOrder, Boolean FilterShowF)
        {
			// The grid's own header text is a run of spaces six longer than the caption; for
			// "Name" that is 10 spaces. The visible caption is drawn by dataGridView1_CellPainting
			// from the stored entry, so the grid's own content pass, which runs after the custom
			// drawing, has no visible text to add on top.
			char[] tmpStr = new char[strHeaderText.Length + 6];
			for (int i = 0; i < tmpStr.Length; i++)
			{
				tmpStr[i] = ' ';
			}

			// Entry layout, read by index elsewhere: [0] caption or image, [1] filter state, [2]
			// width, [3] column type, [4] ColumnHeaderType, [5] SizeF, [6] whether this column may
			// be dragged to reorder, [7] whether the filter button is shown.
			ArrayList aryList1 = new ArrayList();
            aryList1.Add(strHeaderText);
            aryList1.Add(blnFilterF);
            aryList1.Add(intColumnWidth);
            aryList1.Add(intColumnType);
            aryList1.Add(ColumnHeaderType.Text);
            aryList1.Add(SizeF);
            aryList1.Add(UserToOrder);
            aryList1.Add(FilterShowF);
            // The entry is appended before the grid column exists. Setting Width below can raise
            // ColumnWidthChanged, whose handler writes entry [2] for that column index, so the
            // entry must already be there.
            this.aryColumnInfo.Add(aryList1);

			// The column name is the caption itself; the header text is the blank string built
			// above.
			dataGridView1.Columns.Add(strHeaderText, new string(tmpStr));
            dataGridView1.Columns[dataGridView1.Columns.Count - 1].Width = intColumnWidth;
            // Users can shrink the column to 5 pixels. At widths below 26, the header image and
            // filter button are neither drawn nor clickable.
            dataGridView1.Columns[dataGridView1.Columns.Count - 1].MinimumWidth = 5;
        }

        /// <summary>列追加（ヘッダーはイメージ表示、デフォルト幅）</summary>
        /// <param name="Headerimage">画像</param>
        public void AddColumn(Image Headerimage)
        {
			AddColumn(Headerimage, cCOLUMNWIDTH);
        }

        /// <summary>列追加（ヘッダーはイメージ表示、幅指定）</summary>
        /// <param name="Headerimage">画像</param>
        /// <param name="intColumnWidth">列幅</param>
        public void AddColumn(Image Headerimage, int intColumnWidth)
        {
            // The short image overloads pass the same defaults as the text ones.
            AddColumn(Headerimage, intColumnWidth, true, 0, true, true, true);
        }

        /// <summary>列追加（ヘッダーはイメージ表示、デフォルト幅）</summary>
        /// <param name="Headerimage">画像</param>
        /// <param name="blnFilterF">オートフィルタの使用の可／不可</param>
        public void AddColumn(Image Headerimage, Boolean blnFilterF)
        {
            AddColumn(Headerimage, cCOLUMNWIDTH, blnFilterF, 0, true, true, true);
        }

        /// <summary>列追加（ヘッダーはイメージ表示）</summary>
        /// <param name="Headerimage">画像</param>
        /// <param name="intColumnWidth">列幅</param>
        /// <param name="UserToOrder">並替許可</param>
        /// <param name="FilterShowF">画像</param>
        /// <param name="intColumnType">列財産</param> 
        /// <param name="SizeF">サイズ調整の</param>
        public void AddColumn(Image Headerimage, int intColumnWidth, int intColumnType, Boolean SizeF, Boolean UserToOrder, Boolean FilterShowF)
        {
            // As with the matching text overload, the filter state starts as false.
            AddColumn(Headerimage, intColumnWidth, false, intColumnType, SizeF, UserToOrder, FilterShowF);
        }

        /// <summary>列追加（ヘッダーはイメージ表示）</summary>
        /// <param name="Headerimage">画像</param>
        /// <param name="intColumnWidth">列幅</param>
        /// <param name="blnFilterF">オートフィルタの使用の可／不可</param>
        /// <param name="intColumnType">列財産</param> 
        /// <param name="SizeF">サイズ調整の</param>
        /// <param name="UserToOrder">並替許可</param>
        /// <param name="FilterShowF">画像</param>
        public void AddColumn(Image Headerimage, int intColumnWidth, Boolean blnFilterF, int intColumnType, Boolean SizeF, Boolean UserToOrder, Boolean FilterShowF)
        {
			// Image columns get a fixed nine-space header text. The image itself is drawn by
			// dataGridView1_CellPainting from entry [0].
			char[] tmpStr = new char[9];
			for (int i = 0; i < tmpStr.Length; i++)
			{
				tmpStr[i] = ' ';
			}

			ArrayList aryList1 = new ArrayList();

            // A null image falls back to an empty text caption and forces column type 1, whatever
            // intColumnType was passed.
            if (Headerimage == null)
            {
                AddColumn("", intColumnWidth, blnFilterF, 1, SizeF, UserToOrder, FilterShowF);
                return;
            }

            aryList1.Add(Headerimage);
            aryList1.Add(blnFilterF);
            aryList1.Add(intColumnWidth);
            aryList1.Add(intColumnType);
            // ColumnHeaderType.Image tells painting to cast entry [0] to Image instead of
            // measuring it as text.
            aryList1.Add(ColumnHeaderType.Image);
            aryList1.Add(SizeF);
            aryList1.Add(UserToOrder);
            aryList1.Add(FilterShowF);
            this.aryColumnInfo.Add(aryList1);

			// Every image column gets an empty column name, so image columns have to be found by
			// index.
			dataGridView1.Columns.Add("", new string(tmpStr));
            dataGridView1.Columns[dataGridView1.Columns.Count - 1].Width = intColumnWidth;
            dataGridView1.Columns[dataGridView1.Columns.Count - 1].MinimumWidth = 5;
        }

        /// <summary>ヒットテスト</summary>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        public DataGridView.HitTestInfo HitTest(int x, int y)
        {
            // Coordinates are in the inner grid's client space. These match this control's client
            // space because the grid is docked to fill at 0,0.
            return dataGridView1.HitTest(x, y);
        }

        /// <summary>編集モードにする</summary>
        /// <param name="selectAll">すべて選択</param>
        public Boolean BeginEdit(Boolean selectAll)
        {
            return dataGridView1.BeginEdit(selectAll);
        }

        /// <summary>指定した列インデックスをもつ表示領域を取得</summary>
        /// <param name="columnIndex">列インデックス</param>
        /// <param name="cutOverflow">オーバーフロー処理フラグ</param>
        public Rectangle GetColumnDisplayRectangle(Int32 columnIndex, Boolean cutOverflow)
        {
			// Returns an empty rectangle instead of throwing when columnIndex is at or past
			// ColumnCount, or when the grid call throws, for example on a negative index.
			Rectangle rectNull;
			rectNull = new Rectangle();
            try
            {
                if (columnIndex < dataGridView1.ColumnCount)
                {
					rectNull = dataGridView1.GetColumnDisplayRectangle(columnIndex, cutOverflow);
                }
            }
			catch (System.Exception)
			{
			}
			return rectNull;
        }

        /// <summary>現在表示されているセルを対象として行と列のインデックスを指定した、セルの矩形エリアを取得</summary>
        /// <param name="columnIndex">列インデックス</param>
        /// <param name="rowIndex">行インデックス</param>
        /// <param name="cutOverflow">オーバーフロー処理フラグ</param>
        public Rectangle GetCellDisplayRectangle(Int32 columnIndex, Int32 rowIndex, Boolean cutOverflow)
        {
            // Indexes are passed straight to the grid, with no range check or catch here.
            return dataGridView1.GetCellDisplayRectangle(columnIndex, rowIndex, cutOverflow);
        }

        /// <summary>列サイズに対する表示行数のチェック</summary>
        /// <param name="selsaTro">対象グリッド</param>
        public SelsaTro CheckDataGridSize(SelsaTro selsaTro)
        {
            // Fills the given control, not necessarily this one, with empty rows. Each column
            // reserves 20 pixels, plus 48 more, and another 20 is taken off. Then one row is added
            // per further 20 pixels while more than 20 remain. Example: height 300 with 3 columns
            // gives 60 + 48 = 108, then 300 - 108 - 20 = 172, and the loop adds 8 rows and stops
            // at 12.
            int intFilterVisiblePY =  (selsaTro.ColumnCount * cFILTERHEIGHTSTART) + 48;
            int intViewSize = selsaTro.Size.Height - intFilterVisiblePY - cFILTERHEIGHTSTART;

            while (intViewSize > cFILTERHEIGHTSTART)
            {
                intViewSize -= cFILTERHEIGHTSTART;
                // Each Add raises RowsAdded, which gives the new row a bool Tag that is true only
                // at index 0.
                selsaTro.Rows.Add();
            }

            // Returns the same instance that was passed in.
            return selsaTro;
        }

        /// <summary>列の属性を取得する</summary>
        /// <param name="intIndex">インデックス番号</param>
        public int GetColumnType(int intIndex)
        {
            // Returns entry [3], or 0 when the index is at or past ColumnCount or any step throws,
            // for example on a negative index or a column without an entry.
            int intRtn = 0;
			try
			{
                if (intIndex < dataGridView1.ColumnCount)
				{
                    intRtn = (int)((ArrayList)this.aryColumnInfo[intIndex])[3];
				}
			}
			catch (System.Exception)
			{
			}
            return intRtn;
        }

        /// <summary>読込専用を設定する</summary>
        /// <param name="intIndex">インデックス番号</param>
        /// <param name="blnReadOnly">可否</param>
        public void SetColumnsReadOnly(int intIndex, Boolean blnReadOnly)
        {
            // Indexes at or past ColumnCount, and any exception from the grid, are ignored without
            // notice.
            try
            {
                if (intIndex < dataGridView1.ColumnCount)
                {
                    dataGridView1.Columns[intIndex].ReadOnly = blnReadOnly;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>データを並べ替え（IComparer を使用）</summary>
        /// <param name="comparer">IComparer</param>
        public void Sort(IComparer comparer)
        {
            dataGridView1.Sort(comparer);
        }

        /// <summary>データを並べ替え（指定した方向で、data grid view コントロール内の指定した列でソート）</summary>
        /// <param name="dataGridViewColumn">並べ替える列</param>
        /// <param name="direction">並べ替えの方向</param>
        public void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            dataGridView1.Sort(dataGridViewColumn, direction);
        }

        /// <summary>画像情報を更新する</summary>
        /// <param name="intColumnIndex">列インデックス</param>
        /// <param name="blnFilterF">フィルタ画像（false：フィルタOFF、true：フィルタON）</param>
        public void SetColumnInfo(int intColumnIndex, Boolean blnFilterF)
        {
            try
            {
                // Only takes effect while FilterVisible is true. Otherwise the call does nothing,
                // and any exception, such as one from a negative index, is swallowed. Refresh
                // repaints so that dataGridView1_CellPainting picks the image pair matching the
                // new state.
                if (blnFilterVisible && intColumnIndex < dataGridView1.ColumnCount)
                {
                    ((ArrayList)aryColumnInfo[intColumnIndex])[1] = blnFilterF;
                    dataGridView1.Refresh();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>コントロールのすべてのコンテンツを選択</summary>
        public void SelectAll()
        {
            dataGridView1.SelectAll();
        }

        /// <summary>編集モードを停止</summary>
        public void EndEdit()
        {
            dataGridView1.EndEdit();
        }

        /// <summary>編集状態を停止</summary>
        public new void CancelEdit()
        {
            dataGridView1.CancelEdit();
        }

        /// <summary>読込専用を設定する</summary>
        /// <param name="rowIndex">行インデックス</param>
        /// <param name="columnIndex">列インデックス</param>
        /// <param name="blnReadOnly">可否</param>
        public void SetCellsReadOnly(int rowIndex, int columnIndex, Boolean blnReadOnly)
        {
            try
            {
                // The row index is checked against RowCount and the column index against that
                // row's cell count. Negative values and other failures are swallowed by the catch.
                if (rowIndex < dataGridView1.RowCount && columnIndex < dataGridView1.Rows[rowIndex].Cells.Count)
                {
                    dataGridView1.Rows[rowIndex].Cells[columnIndex].ReadOnly = blnReadOnly;
                }
            }
            catch (System.Exception)
            {
            }
        }

        #endregion

        #region プライベートメソッド（ヘッダーテキスト合わせ）

        /// <summary>
        /// Shortens a caption to fit the column width minus 20 pixels. The first cut drops four
        /// characters and each later cut one more, with "..." appended, until the measured result
        /// fits or only one character is kept. Example: a 10-character caption that is too wide
        /// becomes its first 6 characters plus "...", then 5 plus "...", and so on. Too-wide
        /// captions of 5 characters or fewer go straight to one character plus "...".
        /// </summary>
        private string SetHeaderText(string strHeaderText, int intColumnWidth)
        {
            string strActual = strHeaderText;
            string strResult = strHeaderText;

            // A Graphics is created from the control's handle on each call and disposed at the
            // end. This runs for every text header on every paint.
            Graphics g = Graphics.FromHwnd(this.Handle);

            SizeF strSize = g.MeasureString(strHeaderText, this.Font);

            // The test is >=, so a caption exactly as wide as the available space is still cut.
            while ((int)strSize.Width >= intColumnWidth - cFILTERHEIGHTSTART)
            {
                // An empty caption cannot be shortened, so the loop stops.
                if (strActual.Length == 0)
                {
                    break;
                }

                int intActualLen = strActual.Length - 1;
                // On the first pass the kept part is still the full caption, so three more
                // characters are removed, four in all, before "..." is added.
                if (strActual.Length == strHeaderText.Length)
                {
                    intActualLen = intActualLen - 3;
                }

                if (intActualLen < 1)
                {
                    intActualLen = 1;
                }

                strActual = strActual.Substring(0, intActualLen);
                strResult = strActual + "...";

                // At one character, the result is returned even if it is still too wide.
                if (intActualLen == 1)
                {
                    break;
                }

                strSize = g.MeasureString(strResult, this.Font);
            }

            g.Dispose();
            return strResult;
        }

        #endregion

        #region プライベートメソッド（ヘッダー名取得）

        /// <summary>
        /// For an image header, entry [0] is an Image, so the name passed with the filter event is
        /// that object's ToString text rather than a caption.
        /// </summary>
        private string GetHeaderName(int intIndex)
        {
            return ((ArrayList)this.aryColumnInfo[intIndex])[0].ToString();
        }

        #endregion

        #region プライベート処理（非選択時の色変更）

        /// <summary>
        /// Puts a RenteTecRow back in its own colours. Unless colorOnly is set, it also marks the
        /// row logically unselected in its Tag and clears its grid selection. Setting Selected can
        /// raise the grid's SelectionChanged, so both callers detach the internal handler first.
        /// </summary>
        private void Unselect(DataGridViewRow row, bool colorOnly)
        {
            // row
            if (row == null)
            {
                return;
            }
            // Only RenteTecRow rows carry their own colours. Any other row is left untouched.
            RenteTecRow newRow = row as RenteTecRow;
            if (newRow == null)
            {
                return;
            }

            // 色
            if (newRow.DefaultCellStyle.ForeColor != newRow.ForeColor)
            {
                newRow.DefaultCellStyle.ForeColor = newRow.ForeColor;
            }
            if (newRow.DefaultCellStyle.BackColor != newRow.BackColor)
            {
                newRow.DefaultCellStyle.BackColor = newRow.BackColor;
            }

            if (colorOnly)
            {
                return;
            }

            // 選択
            newRow.Tag = false;
            // Tells SelectedRows that Tags have changed.
            this.tagChange = true;
            if (newRow.Selected)
            {
                newRow.Selected = false;
            }
        }

        #endregion

        #region プライベート処理（選択時の色変更）

        /// <summary>
        /// Highlight counterpart of Unselect: paints the row white on MenuHighlight and, unless
        /// colorOnly is set, sets Tag true and selects the row. The colours are kept in the row's
        /// DefaultCellStyle, so they show whether or not the grid currently marks the row Selected.
        /// </summary>
        private void Select(DataGridViewRow row, bool colorOnly)
        {
            // row
            if (row == null)
            {
                return;
            }
            RenteTecRow newRow = row as RenteTecRow;
            if (newRow == null)
            {
                return;
            }

            // 色
            if (newRow.DefaultCellStyle.BackColor != SystemColors.MenuHighlight)
            {
                newRow.DefaultCellStyle.BackColor = SystemColors.MenuHighlight;
            }
            if (newRow.DefaultCellStyle.ForeColor != Color.White)
            {
                newRow.DefaultCellStyle.ForeColor = Color.White;
            }

            if (colorOnly)
            {
                return;
            }

            // 選択
            newRow.Tag = true;
            // Tells SelectedRows that Tags have changed.
            this.tagChange = true;
            if (!newRow.Selected)
            {
                newRow.Selected = true;
            }
        }
        
        #endregion

        #region プライベートイベント

        #region データグリッドイベント

        //===========================================================
        /// <summary>
        /// 列のサイズを変更するごとに発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            ((ArrayList)this.aryColumnInfo[e.Column.Index])[2] = e.Column.Width;
        }

        //===========================================================
        /// <summary>
        /// データグリッド構築ごとに発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelsaTro_Load(object sender, EventArgs e)
        {
            //Set Image
            bmpConditionTrueOff = (Bitmap)imageList1.Images[0];
            // Images are taken by position: 0 and 2 for a column whose filter state is true, 1 and
            // 3 for false. The first of each pair is drawn while no filter button is held.
            bmpConditionFalseOff = (Bitmap)imageList1.Images[1];
            bmpConditionTrueOn = (Bitmap)imageList1.Images[2];
            bmpConditionFalseOn = (Bitmap)imageList1.Images[3];
        }

        /// <summary>
        /// データ項目の描画時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only header cells (row -1) are custom-painted; data cells keep the default painting.
            // The header is drawn in three passes: background, then the caption or image and
            // filter button, then the remaining parts on top. Handled is set at the end.
            if (e.RowIndex == -1)
            {
                // 列ヘッダセルの場合
                DataGridViewPaintParts groundPaint = e.PaintParts & (DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground);
                // Only background and selection background are painted in this pass, so the custom
                // content drawn next is not covered.
                e.Paint(e.ClipBounds, groundPaint);
               
                // ヘッダーの描画
                if((ColumnHeaderType)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[4] == ColumnHeaderType.Text)
                {
                    // The caption from entry [0] is truncated by SetHeaderText to the stored width
                    // in entry [2]. It is drawn in black with the control's Font, 5 pixels right
                    // and 4 down from the cell's corner.
                    string strText = SetHeaderText(((ArrayList)this.aryColumnInfo[e.ColumnIndex])[0].ToString(), (int)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[2]);
                    Brush brush = System.Drawing.Brushes.Black;
                    Point newPoint = new Point(e.CellBounds.X + 5, e.CellBounds.Y + 4);
                    e.Graphics.DrawString(strText, this.Font, brush, newPoint);
                }
                else
                {
                    // An image is drawn only when the stored width is at least 26. Its left edge
                    // is width / 2 - 8 from the cell's left, which centres a 16-pixel-wide image.
                    // Example: a 100-pixel column at X 200 puts the image at X 242, aligned to the
                    // top of the cell.
                    if ((Image)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[0] != null)
                    {
                        if ((int)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[2] >= 26)
                        {
                            int iImageX = e.CellBounds.X + (int)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[2] / 2 - 8;
                            int iImageY = e.CellBounds.Y;

                            e.Graphics.DrawImage((Image)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[0], iImageX, iImageY);
                        }
                    }

                }

                //フィルタボタン描画
                if (blnFilterVisible && (int)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[2] >= 26 && (Boolean)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[7])
                {
                    // The filter button uses the same centred X and sits at Y 19, over the
                    // 20-to-36 band that dataGridView1_CellMouseDown tests for a press. It is
                    // drawn only with FilterVisible on, a stored width of at least 26 and entry
                    // [7] true.
                    int iImageX = e.CellBounds.X + (int)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[2] / 2 - 8;
                    int iImageY = e.CellBounds.Y + cFILTERHEIGHTSTART - 1;

                    // Entry [1] picks the image pair. blnFilterButtonClickF, a single flag for the
                    // whole control, picks the normal or pushed image.
                    if ((Boolean)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[1])
                    {
                        if (!blnFilterButtonClickF)
                        {
                            e.Graphics.DrawImage((Image)this.bmpConditionTrueOff, iImageX, iImageY);
                        }
                        else
                        {
                            e.Graphics.DrawImage((Image)this.bmpConditionTrueOn, iImageX, iImageY);
                        }
                    }
                    else
                    {
                        if (!blnFilterButtonClickF)
                        {
                            e.Graphics.DrawImage((Image)this.bmpConditionFalseOff, iImageX, iImageY);
                        }
                        else
                        {
                            e.Graphics.DrawImage((Image)this.bmpConditionFalseOn, iImageX, iImageY);
                        }
                    }

                }

                // Everything not painted in the first pass, such as borders, sort glyph and
                // content foreground, goes on top. The grid's header text is blank, so no second
                // caption appears.
                DataGridViewPaintParts otherPaint = e.PaintParts & ~groundPaint;
                e.Paint(e.ClipBounds, otherPaint);

                // Stops the grid from painting this header cell again over the custom result.
                e.Handled = true;

            }
        }

        //===========================================================
        /// <summary>
        /// カラムヘッダーマウスクリック時に発生
        /// </summary>
        /// <param name="e"></param>
        protected virtual Boolean OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Called by CustomDataGridView before its base header-click handling. Returning false
            // skips that handling, so a click on the filter button does not also trigger the
            // grid's header click behaviour, such as sorting. This relies on blnFilterButtonClickF
            // still being set when the click arrives; dataGridView1_CellMouseUp clears it.
            if (blnFilterButtonClickF) 
            {
                // The arguments are built with zeros and an empty name, then filled with the
                // clicked column's index, its type from entry [3] and its header name from entry
                // [0].
                FilterButtonEvent.FilterButtonMouseClickEventArgs fbmce = new FilterButtonEvent.FilterButtonMouseClickEventArgs(0, 0, "");
                fbmce.ColumnIndex = e.ColumnIndex;
                fbmce.ColumnType = GetColumnType(e.ColumnIndex);
                fbmce.HeaderName = GetHeaderName(e.ColumnIndex);
                this.FilterButton_MouseClick(this, fbmce);
                return false;
            }
            return true;
        }

        //===========================================================
        /// <summary>
        /// データグリッドにマウスクリック時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            //フィルタボタン押下確認
            if (e.RowIndex == -1)
            {
                // Hit test for the filter button, in cell-relative coordinates. X must lie
                // strictly between (width - 16) / 2 and 16 more, and Y strictly between 20 and 36.
                // Example: a 100-pixel column gives 42 < X < 58. The same width and entry [7]
                // conditions as in painting apply.
                if (this.blnFilterVisible)
                {
                    int width = (int)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[2];
                    int x1 = (width - 16) / 2;
                    int x2 = x1 + 16;

                    if ((int)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[2] >= 26 && (Boolean)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[7])
                    {
                        if (x1 < e.X && e.X < x2 && cFILTERHEIGHTSTART < e.Y && e.Y < cFILTERHEIGHTEND)
                        {
                            // Stays set until dataGridView1_CellMouseUp runs over a header cell.
                            // Until then, painting shows the pushed images and
                            // OnColumnHeaderMouseClick raises the filter event.
                            blnFilterButtonClickF = true;
                        }
                    }
                }
            }

            //列のドラッグ＆ドロップ停止
            if (e.RowIndex == -1)
            {
                // For a column whose entry [6] is false, the grid's current reorder setting is
                // saved and reordering is switched off for this press, so the column cannot be
                // dragged. dataGridView1_CellMouseUp restores the saved value.
                if (!(Boolean)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[6])
                {
                    blnAllowUserToOrderColumns = dataGridView1.AllowUserToOrderColumns;
                    dataGridView1.AllowUserToOrderColumns = false;
                }
            }
        }
        
        //===========================================================
        /// <summary>
        /// データグリッドにマウスが離れた時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        { 
       
            // Only a release over a column header clears the pressed flag and restores reordering;
            // a release anywhere else leaves both as mouse down set them. The entry [6] check uses
            // the column under the release point.
            if (e.RowIndex == -1 && e.ColumnIndex != -1)
            {
                //フィルタボタン押下確認
                blnFilterButtonClickF = false;

                //列のドラッグ＆ドロップ停止
                if (!(Boolean)((ArrayList)this.aryColumnInfo[e.ColumnIndex])[6])
                {
                    dataGridView1.AllowUserToOrderColumns = blnAllowUserToOrderColumns;
                }
            }
        }

        //===========================================================
        /// <summary>
        /// フィルタボタン押下時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void FilterButton_MouseClick(object sender, FilterButtonEvent.FilterButtonMouseClickEventArgs e)
        {
            // The handler list is copied to a local before the null check, so removing a handler
            // between the check and the call cannot leave a null to invoke.
            FilterButtonEventHandler handlers = this.FilterButtonMouseClickHandlers;
            if (handlers != null)
            {
                handlers(sender, e);
            }
        }

        //===========================================================
        /// <summary>
        /// データグリッドにキーが押された時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        //===========================================================
        /// <summary>
        /// データグリッド描画時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_Paint(object sender, PaintEventArgs e)
        {
            // The header height is reapplied on every paint: 22 pixels without filter buttons and
            // 40 with them, leaving room for the button drawn at Y 19. The FilterVisible setter
            // does not invalidate, so a change shows from the next repaint.
            if (!this.FilterVisible)
            {
                dataGridView1.ColumnHeadersHeight = 22;
            }
            else
            {
                dataGridView1.ColumnHeadersHeight = 40;
            }
        }

        /// <summary>
        /// データグリッドマウスダウン時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            // hittest
            DataGridView.HitTestInfo hitTest = this.HitTest(e.X, e.Y);
            // Presses outside the data rows, including on headers, are left entirely to the grid.
            if (hitTest.RowIndex == -1)
            {
                return;
            }
            DataGridViewRow row = dataGridView1.Rows[hitTest.RowIndex];
            if (row == null)
            {
                return;
            }

            // 左ボタンクリック前に選択済みの場合は、ここで色を変えておく（ドラッグ＆ドロップを可能とするため）
            if (row.Selected && e.Button == MouseButtons.Left)
            {
                // Inline version of Unselect with colorOnly: only a RenteTecRow's colours are
                // reset, and Tag and Selected are left as they are.
                RenteTecRow newRow = row as RenteTecRow;
                if (newRow != null)
                {
                    // 色
                    if (newRow.DefaultCellStyle.ForeColor != newRow.ForeColor)
                    {
                        newRow.DefaultCellStyle.ForeColor = newRow.ForeColor;
                    }
                    if (newRow.DefaultCellStyle.BackColor != newRow.BackColor)
                    {
                        newRow.DefaultCellStyle.BackColor = newRow.BackColor;
                    }
                }
            }
            
            // 編集中はここで終わり
            if (dataGridView1.EditingControl != null)
            {
                return;
            }

            // Ctrlキー、Shiftキー押下時はここで終わり
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control ||
                (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                return;
            }

            // すでに一つのみ選択中ならば終わり
            if (dataGridView1.SelectedRows.Count <= 1)
            {
                return;
            }

            // target行を非選択とする
            if (!row.Selected)
            {
                // selection event disable
                dataGridView1.SelectionChanged -= new System.EventHandler(dataGridView1_SelectionChanged);

                // The internal SelectionChanged handler is detached around this loop, so clearing
                // Selected does not rebuild Tags. Every selected row except the current cell's row
                // is unselected.
                foreach (DataGridViewRow r in dataGridView1.SelectedRows)
                {
                    if (dataGridView1.CurrentCell == null || dataGridView1.CurrentCell.RowIndex != r.Index)
                    {
                        Unselect(r, false);
                    }
                }

                // selection event enable
                dataGridView1.SelectionChanged += new System.EventHandler(dataGridView1_SelectionChanged);

                return;
            }

            // オリジナルフラグ
            this.original = true;
            // 行インデックス
            this.downRowIndex = hitTest.RowIndex;

            // selection event disable
            dataGridView1.SelectionChanged -= new System.EventHandler(dataGridView1_SelectionChanged);

            // target行以外を選択とする
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
                // This point is reached when a press lands on an already-selected row in a
                // multi-row selection. The original flag, set above, makes
                // dataGridView1_SelectionChanged ignore the grid's selection changes until mouse
                // up. Every other selected row gets Tag true and highlight colours, so the group
                // keeps its look and Tags even if the grid changes its selection during the press.
                if (row != r)
                {
                    Select(r, false);
                }
            }

            // selection event enable
            dataGridView1.SelectionChanged += new System.EventHandler(dataGridView1_SelectionChanged);
        }

        //===========================================================
        /// <summary>
        /// DataGridViewでデータバインドされているとき、
        /// データストアからのデータの検証または処理中に例外が発生した場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
            e.ThrowException = true;
        }

        /// <summary>
        /// データグリッドマウスUP時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {
            // Right-button releases are ignored, so a right click never collapses a multi-row
            // selection.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }

            // 編集中はここで終わり
            if (dataGridView1.EditingControl != null)
            {
                return;
            }

            // hittest
            DataGridView.HitTestInfo hitTest = this.HitTest(e.X, e.Y);
            if (hitTest.RowIndex == -1)
            {
                return;
            }
            // Past this point, original is cleared further down even when Ctrl or Shift is held.
            // So recounting in SelectionChanged resumes after any non-right release over a row
            // outside edit mode.
            DataGridViewRow row = dataGridView1.Rows[hitTest.RowIndex];
            if (row == null)
            {
                return;
            }

            // selection event disable
            dataGridView1.SelectionChanged -= new System.EventHandler(dataGridView1_SelectionChanged);

            // Ctrlキー、Shiftキー押下ではない
            if ((Control.ModifierKeys & Keys.Control) != Keys.Control &&
                (Control.ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                // 全行非選択とする
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    // Without Ctrl or Shift, the release collapses the logical selection to the
                    // clicked row: every other row gets its own colours, Tag false and Selected
                    // false. The clicked row itself is left untouched here.
                    DataGridViewRow r = dataGridView1.Rows[i];
                    if (row != r)
                    {
                        Unselect(r, false);
                    }
                }
            }

            // オリジナルフラグ
            this.original = false;

            // selection event enable
            dataGridView1.SelectionChanged += new System.EventHandler(dataGridView1_SelectionChanged);
        }

        /// <summary>
        /// データグリッドキーUP時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// セルの編集が終了した時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// 行追加時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Every new row gets a bool Tag, which SelectedRows casts without a check. The Tag is
            // true only for index 0, so the first row starts logically selected. Example: adding 3
            // rows to an empty grid tags rows 0, 1 and 2 as true, false, false.
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                // 先頭行が選択状態とする
                if (i == 0)
                {
                    dataGridView1.Rows[i].Tag = true;
                }
                else
                {
                    dataGridView1.Rows[i].Tag = false;
                }
            }
            this.tagChange = true;
        }

        /// <summary>
        /// 選択が変更された時発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Skipped while SelectedRows is re-selecting rows and while a press on a selected row
            // is in progress, so those changes do not overwrite the Tags.
            if (!this.enableEvent || this.original)
            {
                return;
            }
            // Otherwise every row's Tag is rebuilt from the grid's actual selection, and
            // numOfSelected is counted afresh.
            this.numOfSelected = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Selected)
                {
                    row.Tag = true;
                    this.numOfSelected++;
                }
                else
                {
                    row.Tag = false;
                }
            }
            this.tagChange = true;
        }

        /// <summary>
        /// データグリッドマウスクリック時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Records the button only for clicks on a data cell; clicks on headers and other areas
            // leave None.
            mbMouseButton = MouseButtons.None;
			if (e.RowIndex !=-1 && e.ColumnIndex != -1) {
			mbMouseButton = e.Button;
			}
        }

        /// <summary>
        /// OldValue minus NewValue gives the scroll delta with its sign reversed. Scrolling right
        /// from 0 to 30 passes -30, so FixGridPaintX repaints the strip at the right edge of the
        /// cursor's screen.
        /// </summary>
        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                FixGridPaintX(((DataGridView)sender), e.OldValue - e.NewValue);
            }
            else if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                FixGridPaintY(((DataGridView)sender), e.OldValue - e.NewValue);
            }
        }

        /// <summary>
        /// フォームのイベント：フォーム移動時に発生
        /// </summary>
        protected void InvalidateDataGridView()
        {
            // Converts Location with PointToScreen and compares the result with the previous
            // call's value. A change in X or Y invalidates a strip at the matching screen edge,
            // using new minus old: moving right by 10 passes +10, which repaints the strip at the
            // left edge.
            Point newFormScreen = PointToScreen(Location);
            if (_oldFormScreen.X != int.MinValue && newFormScreen.X != _oldFormScreen.X)
            {
                FixGridPaintX(dataGridView1, newFormScreen.X - _oldFormScreen.X);
            }
            if (_oldFormScreen.Y != int.MinValue && newFormScreen.Y != _oldFormScreen.Y)
            {
                FixGridPaintY(dataGridView1, newFormScreen.Y - _oldFormScreen.Y);
            }
            // Stored after the checks, so the next call measures from here.
            _oldFormScreen = newFormScreen;
        }

        /// <summary>
        /// Invalidates a strip of the grid as wide as the movement. A positive dx targets the left
        /// edge of the screen under the cursor, a negative dx its right edge, and the strip is
        /// clipped to the grid. The strip is built in grid client coordinates but intersected with
        /// Bounds, which is in parent coordinates; the two agree because the grid is docked to fill
        /// at 0,0.
        /// </summary>
        private void FixGridPaintX(DataGridView grid, int dx)
        {
            Rectangle gridB = grid.Bounds;
            Rectangle rect;

            // The primary monitor width is the fallback when no screen contains the cursor. If
            // more than one screen does, the last one in AllScreens wins.
            int minks = 0;
            int maxks = SystemInformation.PrimaryMonitorSize.Width;
            foreach (Screen s in Screen.AllScreens)
            {
                if (s.Bounds.Contains(Cursor.Position))
                {
                    minks = s.Bounds.X;
                    maxks = s.Bounds.X + s.Bounds.Width;
                }
            }

            // Example for the negative case: on a screen spanning 0 to 1920, with the grid's
            // client origin at screen X 1800, the right edge is at client X 120. A dx of -30 gives
            // a 30-wide strip at 120, shifted left to cover 90 to 120. A dx of 0 also takes this
            // branch and yields a zero-width strip, so nothing is invalidated.
            if (dx > 0)
            {
                rect = new Rectangle(
                   grid.PointToClient(new Point(minks, 0)).X, gridB.Y,
                       dx, gridB.Height);
            }
            else
            {
                dx = -dx;
                rect = new Rectangle(
                    grid.PointToClient(new Point(maxks, 0)).X, gridB.Y,
                    dx, gridB.Height);
                rect.Offset(-dx, 0);
            }

            // Strips lying entirely outside the grid leave an empty rectangle, and nothing is
            // invalidated.
            rect.Intersect(gridB);
            if (!rect.IsEmpty)
            {
                grid.Invalidate(rect);
            }
        }

        /// <summary>
        /// Vertical counterpart of FixGridPaintX. A positive dy repaints a dy-high strip at the top
        /// of the screen under the cursor.
        /// </summary>
        private void FixGridPaintY(DataGridView grid, int dy)
        {
            Rectangle gridB = grid.Bounds;
            Rectangle rect;

            int minks = 0;
            int maxks = SystemInformation.PrimaryMonitorSize.Height;
            foreach (Screen s in Screen.AllScreens)
            {
                if (s.Bounds.Contains(Cursor.Position))
                {
                    minks = s.Bounds.Y;
                    maxks = s.Bounds.Y + s.Bounds.Height;
                }
            }

            if (dy > 0)
            {
                rect = new Rectangle(
                     gridB.X, grid.PointToClient(new Point(0, minks)).Y,
                     gridB.Width, dy);
            }
            else
            {
                // In this branch the passed dy is replaced: the strip height is the grid height
                // minus the client Y of the screen's bottom edge. The strip is then moved up by
                // that height, so it ends at the edge. Example: grid height 400 with the screen
                // bottom at client Y 300 gives a height of 100 and a strip from 200 to 300.
                int bottomPoint = grid.PointToClient(new Point(0, maxks)).Y;
                dy = gridB.Height - bottomPoint;
                rect = new Rectangle(
                    gridB.X, bottomPoint,
                    gridB.Width, dy);
                rect.Offset(0, -dy);
            }

            rect.Intersect(gridB);
            if (!rect.IsEmpty)
            {
                grid.Invalidate(rect);
            }
        }

        #endregion

        #endregion

        #region CustomDataGridView

        /// <summary>
        /// The return value decides whether CustomDataGridView goes on to its base header-click
        /// handling; SelsaTro supplies OnColumnHeaderMouseClick.
        /// </summary>
        private delegate Boolean OnColumnHeaderMouseClickHandler(DataGridViewCellMouseEventArgs e);
        /// <summary>
        /// Grid subclass that lets the owner veto header clicks and carries a switch for
        /// SelectionChanged.
        /// </summary>
        private class CustomDataGridView : DataGridView
        {
            public OnColumnHeaderMouseClickHandler onColumnHeaderMouseClickHandler;
            /// <summary>
            /// ヘッダークリック時に発生
            /// </summary>
            /// <param name="e"></param>
            protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
            {
                // With no handler assigned, the base behaviour always runs.
                if (onColumnHeaderMouseClickHandler == null || onColumnHeaderMouseClickHandler(e))
                {
                    base.OnColumnHeaderMouseClick(e);
                }
            }

            private bool _allowSelectionChangedEvent = true;
            public bool AllowSelectionChangedEvent
            {
                get
                {
                    return _allowSelectionChangedEvent;
                }
                set
                {
                    _allowSelectionChangedEvent = value;
                }
            }
            /// <summary>
            /// Declared new rather than override, so it hides the base method. Calls made through
            /// this class, such as RaiseSelectionChangedEvent, pass through the switch; calls that
            /// reach the base virtual method directly do not.
            /// </summary>
            protected internal new void OnSelectionChanged(EventArgs e)
            {
                if (_allowSelectionChangedEvent)
                {
                    base.OnSelectionChanged(e);
                }
            }
            public void RaiseSelectionChangedEvent()
            {
                // Raises SelectionChanged on demand, subject to AllowSelectionChangedEvent.
                this.OnSelectionChanged(new EventArgs());
            }
        }

        #endregion

        #region 列情報
        /// <summary>
        /// Stored in entry [4] of each column's info. It decides whether painting treats entry [0]
        /// as a caption or as an Image.
        /// </summary>
        private enum ColumnHeaderType
        {
            Image,
            Text,
        }
        #endregion

        #region デリゲート

        /// <summary>
        /// These nested delegates mirror the WinForms signatures of the same names. Inside this
        /// class their short names, EventHandler included, refer to these types, which is why grid
        /// subscriptions spell out System.EventHandler and the System.Windows.Forms delegates.
        /// </summary>
        public delegate void DataGridViewCellCancelEventHandler(object sender, DataGridViewCellCancelEventArgs e);
        public delegate void DataGridViewCellEventHandler(object sender, DataGridViewCellEventArgs e);
        public delegate void DataGridViewCellToolTipTextNeededEventHandler(object sender, DataGridViewCellToolTipTextNeededEventArgs e);
        public delegate void DataGridViewColumnEventHandler(object sender, DataGridViewColumnEventArgs e);
        public delegate void DataGridViewSortCompareEventHandler(object sender, DataGridViewSortCompareEventArgs e);
        public delegate void DragEventHandler(object sender, DragEventArgs e);
        public delegate void EventHandler(object sender, EventArgs e);
        public delegate void FilterButtonEventHandler(object sender, FilterButtonEvent.FilterButtonMouseClickEventArgs e);
        public delegate void GiveFeedbackEventHandler(object sender, GiveFeedbackEventArgs e);
        public delegate void KeyEventHandler(object sender, KeyEventArgs e);
        public delegate void MouseEventHandler(object sender, MouseEventArgs e);
        public delegate void QueryContinueDragEventHandler(object sender, QueryContinueDragEventArgs e);

        #endregion

		#region コンポーネントプロパティ

        public Boolean MultiSelect
        {
            get
            {
                return this.blnMultiSelect;
            }
            set
            {
                this.blnMultiSelect = value;
                dataGridView1.MultiSelect = true;
            }
        }
        private bool blnMultiSelect;

		/// <summary>
		/// The value is only stored. Header height, painting and hit testing read it on their next
		/// run.
		/// </summary>
		[Category("")]  
		[DefaultValue("")] 
		public Boolean FilterVisible
		{
			get
			{
				return this.blnFilterVisible;
			}
			set
			{
				this.blnFilterVisible = value;
			}
		}

		/// <summary>
		/// Forwarded to the inner grid, which InitializeComponent already sets to accept drops.
		/// </summary>
		[Category("動作")]
		[DefaultValue("")]
        public override bool AllowDrop
        {
            get 
            {
                return dataGridView1.AllowDrop;
            }
            set 
            { 
                dataGridView1.AllowDrop = value; 
        }
        }

        #endregion

        #region SelectionChanged

        [Description("現在の選択が変更したときに発生します。")]
        public event EventHandler SelectionChanged
        {
            add
            {
                // Only the most recently added handler is remembered, for SelectedRows to detach
                // while it re-selects rows. Remove clears it when that handler is removed.
                this.evntSelectionChanged = value;
                dataGridView1.SelectionChanged += new System.EventHandler(value);
            }
            remove
            {
                // The wrapper built here equals the one made in add because both are built from
                // the same value, so the handler really comes off the grid.
                dataGridView1.SelectionChanged -= new System.EventHandler(value);
                if (this.evntSelectionChanged == value)
                {
                    this.evntSelectionChanged = null;
                }
            }
        }

        [Description("SelectionChanged イベントを発生させます。")]
        public void RaiseSelectionChangedEvent()
        {
            // Goes through CustomDataGridView's switched OnSelectionChanged, so nothing is raised
            // while AllowSelectionChangedEvent is false. The handlers reached include the internal
            // dataGridView1_SelectionChanged, which rebuilds Tags unless suppressed.
            dataGridView1.RaiseSelectionChangedEvent();
        }

        #endregion

        #region イベント

        [Description("選択されたセルに対して編集モードが開始された時に発生します。")]
        public event DataGridViewCellCancelEventHandler CellBeginEdit
        {
            // Like every forwarding event below, the handler is wrapped in the matching
            // System.Windows.Forms delegate and attached straight to the inner grid, so the sender
            // in callbacks is the grid, not this control. Remove builds an equal wrapper from the
            // same value, which detaches it.
            add
            {
                dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(value);
            }
            remove
            {
                dataGridView1.CellBeginEdit -= new System.Windows.Forms.DataGridViewCellCancelEventHandler(value);
            }
        }

        [Description("現在選択されているセルに対して、編集モードが停止した時に発生します。")]
        public event DataGridViewCellEventHandler CellEndEdit
        {
            add
            {
                dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(value);
            }
            remove
            {
                dataGridView1.CellEndEdit -= new System.Windows.Forms.DataGridViewCellEventHandler(value);
            }
        }

        [Description("並び替え操作の実行のため、DataGridViewが二つのセルの値を比較する時に発生します。")]
        public event DataGridViewSortCompareEventHandler SortCompare
        {
            add
            {
                dataGridView1.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(value);
            }
            remove
            {
                dataGridView1.SortCompare -= new System.Windows.Forms.DataGridViewSortCompareEventHandler(value);
            }
        }

        [Description("セルのどこかがクリックする時に発生します。")]
        public event DataGridViewCellEventHandler CellClick
        {
            add
            {
                dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(value);
            }
            remove
            {
                dataGridView1.CellClick -= new System.Windows.Forms.DataGridViewCellEventHandler(value);
            }
        }

        /// <summary>
        /// Backing list for FilterButtonMouseClick, invoked only through FilterButton_MouseClick.
        /// </summary>
        private FilterButtonEventHandler FilterButtonMouseClickHandlers;

        [Description("Filterボタンをクリックする時に発生します。")]
        public event FilterButtonEventHandler FilterButtonMouseClick
        {
            // Synchronized locks on this instance for each add and remove, so concurrent
            // subscriptions are combined one at a time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.FilterButtonMouseClickHandlers += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.FilterButtonMouseClickHandlers -= value;
            }
        }

        [Description("DataGridView.CurrentCellが変更した時に発生します。")]
        public event EventHandler CurrentCellChanged
        {
            add
            {
                dataGridView1.CurrentCellChanged += new System.EventHandler(value);
            }
            remove
            {
                dataGridView1.CurrentCellChanged -= new System.EventHandler(value);
            }
        }

        [Description("コンポーネントがダブルクリックされた時に発生します。")]
        public new event EventHandler DoubleClick
        {
            add
            {
                // The new keyword hides the UserControl event, and handlers go to the grid, which
                // covers the whole control; the mouse and drag events below follow the same
                // pattern.
                dataGridView1.DoubleClick += new System.EventHandler(value);
            }
            remove
            {
                dataGridView1.DoubleClick -= new System.EventHandler(value);
            }
        }

        [Description("マウスポインタがコンポーネント上にあり、マウスボタンが押された時に発生します。")]
        public new event MouseEventHandler MouseDown
        {
            add
            {
                dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(value);
            }
            remove
            {
                dataGridView1.MouseDown -= new System.Windows.Forms.MouseEventHandler(value);
            }
        }

        [Description("マウスポインタがコンポーネントに移動したときに発生します。")]
        public new event MouseEventHandler MouseMove
        {
            add
            {
                dataGridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(value);
            }
            remove
            {
                dataGridView1.MouseMove -= new System.Windows.Forms.MouseEventHandler(value);
            }
        }

        [Description("マウスポインタがコンポーネントに移動したときに発生します。")]
        public new event EventHandler MouseLeave
        {
            add
            {
                dataGridView1.MouseLeave += new System.EventHandler(value);
            }
            remove
            {
                dataGridView1.MouseLeave -= new System.EventHandler(value);
            }
        }

        [Description("マウスポインタでコントロールをクリックしたときに発生します。")]
        public new event MouseEventHandler MouseClick
        {
            add
            {
                dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(value);
            }
            remove
            {
                dataGridView1.MouseClick -= new System.Windows.Forms.MouseEventHandler(value);
            }
        }

        [Description("マウスポインタがコンポーネント上にあり、マウスボタンが離れた時に発生します。")]
        public new event MouseEventHandler MouseUp
        {
            add
            {
                dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(value);
            }
            remove
            {
                dataGridView1.MouseUp -= new System.Windows.Forms.MouseEventHandler(value);
            }
        }

        [Description("オブジェクトがコントロールの境界線内に、ドラッグされたときに発生します。")]
        public new event DragEventHandler DragOver
        {
            add
            {
                dataGridView1.DragOver += new System.Windows.Forms.DragEventHandler(value);
            }
            remove
            {
                dataGridView1.DragOver -= new System.Windows.Forms.DragEventHandler(value);
            }
        }

        [Description("コントロールのクライアント領域内に、マウスポインタでアイテムをドラッグしたときに発生します。")]
        public new event DragEventHandler DragEnter
        {
            add
            {
                dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(value);
            }
            remove
            {
                dataGridView1.DragEnter -= new System.Windows.Forms.DragEventHandler(value);
            }
        }

        [Description("ドラッグ アンド ドロップ操作が完了したときに発生します。")]
        public new event DragEventHandler DragDrop
        {
            add
            {
                dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(value);
            }
            remove
            {
                dataGridView1.DragDrop -= new System.Windows.Forms.DragEventHandler(value);
            }
        }

        [Description("オブジェクトがコントロールの境界外にドラッグされたときに発生します。")]
        public new event EventHandler DragLeave
        {
            add
            {
                dataGridView1.DragLeave += new System.EventHandler(value);
            }
            remove
            {
                dataGridView1.DragLeave -= new System.EventHandler(value);
            }
        }

        [Description("マウスポインタでアイテムをドラッグしたときに発生します。システムはドラッグ アンド ドロップ操作を続行できるか確認します。")]
        public new event QueryContinueDragEventHandler QueryContinueDrag
        {
            add
            {
                dataGridView1.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(value);
            }
            remove
            {
                dataGridView1.QueryContinueDrag -= new System.Windows.Forms.QueryContinueDragEventHandler(value);
            }
        }

        [Description("マウスでアイテムをドラッグしたときに発生します。この動作に対して、コントロールがフィールドバックを返す事を、システムは要求します。")]
        public new event GiveFeedbackEventHandler GiveFeedback
        {
            add
            {
                dataGridView1.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(value);
            }
            remove
            {
                dataGridView1.GiveFeedback -= new System.Windows.Forms.GiveFeedbackEventHandler(value);
            }
        }

        [Description("列のDataGridViewColumn.DisplayIndexプロパティが変更されたときに発生します。")]
        public event DataGridViewColumnEventHandler ColumnDisplayIndexChanged
        {
            add
            {
                dataGridView1.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(value);
            }
            remove
            {
                dataGridView1.ColumnDisplayIndexChanged -= new System.Windows.Forms.DataGridViewColumnEventHandler(value);
            }
        }

        [Description("列のDataGridViewColumn.Widthプロパティが変更されたときに発生します。")]
        public event DataGridViewColumnEventHandler ColumnWidthChanged
        {
            add
            {
                dataGridView1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(value);
            }
            remove
            {
                dataGridView1.ColumnWidthChanged -= new System.Windows.Forms.DataGridViewColumnEventHandler(value);
            }
        }

        [Description("マウスでコントロールをダブルクリックしたときに発生します。")]
        public new event MouseEventHandler MouseDoubleClick
        {
            add
            {
                dataGridView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(value);
            }
            remove
            {
                dataGridView1.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(value);
            }
        }

        [Description("並び替え操作の実行のため、DataGridViewが二つのセルの値を比較するときに発生します。")]
        public event EventHandler Sorted
        {
            add
            {
                dataGridView1.Sorted += new System.EventHandler(value);
            }
            remove
            {
                dataGridView1.Sorted -= new System.EventHandler(value);
            }
        }

        [Description("セルのツールヒントが必要なときに発生します。")]
        public event DataGridViewCellToolTipTextNeededEventHandler CellToolTipTextNeeded
        {
            add
            {
                dataGridView1.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(value);
            }
            remove
            {
                dataGridView1.CellToolTipTextNeeded -= new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(value);
            }
        }

        [Description("並び替え操作の実行のため、DataGridViewが二つのセルの値を比較するときに発生します。")]
        public new event KeyEventHandler KeyUp
        {
            add
            {
                dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(value);
            }
            remove
            {
                dataGridView1.KeyUp -= new System.Windows.Forms.KeyEventHandler(value);
            }
        }
        
        [Description("セルが、DataGridViewの現在のセルになるように、入力フォーカスを取得したときに発生します。")]
        public event DataGridViewCellEventHandler CellEnter
        {
            add
            {
                dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(value);
            }
            remove
            {
                dataGridView1.CellEnter -= new System.Windows.Forms.DataGridViewCellEventHandler(value);
            }
        }

        [Description("外部のデータ解析または検証操作が例外をスローしたとき、またはデータソースへのデータのコミットの試行が正しく行われなかったときに発生します。")]
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, and with it imageList1. The grid is a child
            // control, so base.Dispose disposes it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// Designer setup: no adding or deleting rows by the user, full-row selection, 22-pixel
        /// headers with resizing disabled, row headers hidden and clipboard copy off. Every
        /// internal handler is wired here, including the header-click delegate and
        /// SelectionChanged, which is subscribed first. MouseDown and MouseUp later detach and
        /// reattach that internal handler, and from then on it runs after handlers added through
        /// SelectionChanged. The four filter images are read from the resource stream in the order
        /// SelsaTro_Load expects.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelsaTro));
            this.dataGridView1 = new CustomDataGridView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 40;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.Size = new System.Drawing.Size(247, 157);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridView1_Paint);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseUp);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseUp);
            this.dataGridView1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnWidthChanged);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.onColumnHeaderMouseClickHandler = new OnColumnHeaderMouseClickHandler(this.OnColumnHeaderMouseClick);
            this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridView1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView1_Scroll);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "FilterOn_Normal.png");
            this.imageList1.Images.SetKeyName(1, "FilterOff_Normal.png");
            this.imageList1.Images.SetKeyName(2, "FilterOn_Push.png");
            this.imageList1.Images.SetKeyName(3, "FilterOff_Push.png");
            // 
            // SelsaTro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "SelsaTro";
            this.Size = new System.Drawing.Size(247, 157);
            this.Load += new System.EventHandler(this.SelsaTro_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
