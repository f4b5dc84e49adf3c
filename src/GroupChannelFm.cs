/*
 * Shows a picker dialog in which each of 21 tabs lists the channels of one group for a chosen
 * bank, and reports which group and channel the user clicked. The caller fills Bank, Group, Port,
 * FreqTbl and MaxChn before the form loads, because GroupChannelFm_Load reads them to build every
 * grid through the GroupNInit methods, select tab Group and write the caption. A left click on a
 * channel row stores the one-based tab number in Index and the zero-based row in Channel, then
 * closes the form; the Cancel button closes it with Index still 0. The form also exposes read-only
 * assembly details gathered by reflection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BW720
{
	internal partial class GroupChannelFm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Number of banks. FreqTbl, MaxChn and the frequency arrays write their bank dimension as
		/// the literal 2 rather than using this constant, so changing the constant alone resizes
		/// none of them.
		/// </summary>
		public const int Max_Bank = 2;
		/// <summary>
		/// Max_Group is 21: twenty numbered groups plus the user group.
		/// </summary>
		public const int Max_Group = 21;
		/// <summary>
		/// Max_Channel is the most channels a group can hold.
		/// </summary>
		public const int Max_Channel = 100;

		/// <summary>
		/// Backing store for Index. Load resets it to 0 and only a row click sets it, to a value
		/// from 1 to 21, so 0 after the form closes means no channel was chosen.
		/// </summary>
		private int _Index = 0;
		
		/// <summary>
		/// Holds the bank count as a writable field, starting at the same 2 as Max_Bank.
		/// </summary>
		public int _MaxBank = 2;
		
		/// <summary>
		/// Zero-based bank that every GroupNInit uses as the first index into MaxChn and FreqTbl;
		/// it must be 0 or 1 when the form loads, or those reads throw IndexOutOfRangeException.
		/// </summary>
		public int Bank;
		/// <summary>
		/// Zero-based tab to show first, 0 to 20, where 20 is the "Group User" tab. It also
		/// decides, in Group6Init to Group19Init, whether those grids start editing when a cell is
		/// entered. A row click does not change it; the chosen tab comes back in Index.
		/// </summary>
		public int Group;
		/// <summary>
		/// Output: zero-based row of the clicked channel within the tab reported by Index.
		/// Cancelling leaves it unchanged.
		/// </summary>
		public int Channel;
		/// <summary>
		/// Zero-based port number, used only for the caption, where it appears plus one.
		/// </summary>
		public int Port;
		/// <summary>
		/// Frequencies indexed as [bank, group, channel], each an integer in thousandths of the
		/// unit shown, so 470125 displays as 470.125. Only the first MaxChn[bank, group] entries of
		/// a group are shown.
		/// </summary>
		public int[,,] FreqTbl = new int[2, 21, 100];
		/// <summary>
		/// Channel count per [bank, group], which sets how many rows a grid gets. A value of 0 or
		/// less gives an empty grid, and a value above 100 makes the FreqTbl read throw once the
		/// row index reaches 100.
		/// </summary>
		public int[,] MaxChn = new int[2, 21];

		/// <summary>
		/// Two slots, one for each bank index 0 and 1, matching the first dimension of FreqTbl.
		/// </summary>
		public int[] _MinFrequency = new int[2];
		public int[] _MaxFrequency = new int[2];

		/// <summary>
		/// Builds the 21 tabs and grids from the designer code; the grids stay empty until Load
		/// runs the GroupNInit methods, so the data fields must be set between construction and
		/// showing the form.
		/// </summary>
		public GroupChannelFm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		#region 製品化情報（製品化参考情報）
		/// <summary>
		/// アセンブリのタイトル情報を取得します。
		/// </summary>
		public string AssemblyTitle
		{
            // Returns the title from AssemblyTitleAttribute when one is present and non-empty;
            // otherwise falls back to the executing assembly's file name without its extension.
            get
            {
                Object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                    // A title attribute with an empty title is treated like a missing one, so the
                    // file-name fallback below applies.
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// アセンブリのバージョンを取得します。
        /// </summary>
        public string AssemblyVersion
        {
            get
            {
                // Version.ToString() gives the dot-separated parts of the assembly version, such
                // as 1.0.0.0.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// アセンブリの説明情報を取得します。
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                Object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// アセンブリの製品情報を取得します。
        /// </summary>
        public string AssemblyProduct
        {
            get
            {
                Object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// アセンブリの著作権情報を取得します。
        /// </summary>
        public string AssemblyCopyright
        {
            get
            {
                Object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// アセンブリの会社情報を取得します。
        /// </summary>
        public string AssemblyCompany
        {
            get
            {
                Object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
		#endregion

        /// <summary>
        /// Selected group, one-based: 1 to 20 for the numbered tabs and 21 for the user tab, or 0
        /// when nothing was picked. The setter stores any value without checks.
        /// </summary>
        public int Index 
		{
			get 
			{
				return _Index;
			}
			set 
			{
				_Index = value;
			}
		}

        /// <summary>
        /// Fills the Group1 grid from group index 0 of bank Bank: adds a "No" column and a
        /// frequency column, stops users from editing cells, then adds one row per channel. Each
        /// call adds the two columns again, so Load calls it exactly once per form; every other
        /// GroupNInit follows the same steps with group index N-1.
        /// </summary>
        public void Group1Init()
        { 
            int b;

            // Row count for this group in the current bank; with 0 the loop below adds nothing and
            // the grid shows only its headers.
            b = MaxChn[Bank, 0];

            // Replaces the designer's row template, including its 23-pixel height setting, with a
            // fresh row before any rows are added.
            G1dataGridView.RowTemplate = new DataGridViewRow();
            G1dataGridView.Columns.Add("col1", "No");
            G1dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G1dataGridView.Columns[0].Width = 40;
            // The number column is 40 pixels wide and the frequency column 100, which fits both in
            // the 236-pixel grid.
            G1dataGridView.Columns[1].Width = 100;
            // Cells can enter edit mode only from code, so clicking a cell does not start an edit;
            // the click still reaches G1dataGridView_CellMouseClick.
            G1dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            // Row i shows "No" followed by i+1 and the frequency FreqTbl[Bank, 0, i]. Row order
            // equals channel order, which lets the click handler use the row index as the channel
            // number.
            for (int i = 0; i < b; ++i)
            {
                string str11 = "No";
                string str12 = "";
                str11 += (i+1).ToString();
                // The frequency is printed as whole units, a dot, then the hundreds, tens and
                // units digits of the remainder, each appended separately so leading zeros
                // survive: 470125 gives "470" + "." + "1" + "2" + "5" = "470.125", and 54005 gives
                // "54.005".
                int j = FreqTbl[Bank, 0, i];
                str12 += (j/1000).ToString();
                str12 += ".";
                str12 += ((j%1000)/100).ToString();
                str12 += ((j%100)/10).ToString();
                str12 += (j%10).ToString();
                // Rows.Add with two values fills the columns in order, number first.
                G1dataGridView.Rows.Add(str11, str12);
            }
        }

        /// <summary>
        /// Same layout as Group1Init for the Group2 tab, reading group index 1 of the current bank.
        /// Grids 1 to 5, 20 and 21 always stay closed to user editing, whatever tab opens.
        /// </summary>
        public void Group2Init()
        {
            int b;

            b = MaxChn[Bank, 1];

            G2dataGridView.RowTemplate = new DataGridViewRow();
            G2dataGridView.Columns.Add("col1", "No");
            G2dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G2dataGridView.Columns[0].Width = 40;
            G2dataGridView.Columns[1].Width = 100;
            G2dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str21 = "No";
                string str22 = "";
                str21 += (i+1).ToString();
                int j = FreqTbl[Bank, 1, i];
                str22 += (j/1000).ToString();
                str22 += ".";
                str22 += ((j%1000)/100).ToString();
                str22 += ((j%100)/10).ToString();
                str22 += (j%10).ToString();
                G2dataGridView.Rows.Add(str21, str22);
            }
        }

        public void Group3Init()
        {
            int b;

            b = MaxChn[Bank, 2];

            G3dataGridView.RowTemplate = new DataGridViewRow();
            G3dataGridView.Columns.Add("col1", "No");
            G3dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G3dataGridView.Columns[0].Width = 40;
            G3dataGridView.Columns[1].Width = 100;
            G3dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str31 = "No";
                string str32 = "";
                str31 += (i+1).ToString();
                int j = FreqTbl[Bank, 2, i];
                str32 += (j/1000).ToString();
                str32 += ".";
                str32 += ((j%1000)/100).ToString();
                str32 += ((j%100)/10).ToString();
                str32 += (j%10).ToString();
                G3dataGridView.Rows.Add(str31, str32);
            }
        }

        public void Group4Init()
        {
            int b;

            b = MaxChn[Bank, 3];

            G4dataGridView.RowTemplate = new DataGridViewRow();
            G4dataGridView.Columns.Add("col1", "No");
            G4dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G4dataGridView.Columns[0].Width = 40;
            G4dataGridView.Columns[1].Width = 100;
            G4dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str41 = "No";
                string str42 = "";
                str41 += (i+1).ToString();
                // Same digit-by-digit formatting as Group1Init; a stored 1234 shows as "1.234" and
                // a stored 7 as "0.007".
                int j = FreqTbl[Bank, 3, i];
                str42 += (j/1000).ToString();
                str42 += ".";
                str42 += ((j%1000)/100).ToString();
                str42 += ((j%100)/10).ToString();
                str42 += (j%10).ToString();
                G4dataGridView.Rows.Add(str41, str42);
            }
        }

        public void Group5Init()
        {
            int b;

            b = MaxChn[Bank, 4];

            G5dataGridView.RowTemplate = new DataGridViewRow();
            G5dataGridView.Columns.Add("col1", "No");
            G5dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G5dataGridView.Columns[0].Width = 40;
            G5dataGridView.Columns[1].Width = 100;
            G5dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str51 = "No";
                string str52 = "";
                str51 += (i+1).ToString();
                int j = FreqTbl[Bank, 4, i];
                str52 += (j/1000).ToString();
                str52 += ".";
                str52 += ((j%1000)/100).ToString();
                str52 += ((j%100)/10).ToString();
                str52 += (j%10).ToString();
                G5dataGridView.Rows.Add(str51, str52);
            }
        }

        public void Group6Init()
        {
            int b;

            b = MaxChn[Bank, 5];

            G6dataGridView.RowTemplate = new DataGridViewRow();
            G6dataGridView.Columns.Add("col1", "No");
            G6dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G6dataGridView.Columns[0].Width = 40;
            G6dataGridView.Columns[1].Width = 100;
            
            // Group above 19 means the form opened on the "Group User" tab at index 20; only then
            // does this grid, like grids 7 to 19, start editing as soon as a cell is entered. For
            // any other opening tab it can be edited only from code.
            if (Group > 19) G6dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G6dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str61 = "No";
                string str62 = "";
                str61 += (i+1).ToString();
                int j = FreqTbl[Bank, 5, i];
                str62 += (j/1000).ToString();
                str62 += ".";
                str62 += ((j%1000)/100).ToString();
                str62 += ((j%100)/10).ToString();
                str62 += (j%10).ToString();
                G6dataGridView.Rows.Add(str61, str62);
            }
        }

        public void Group7Init()
        {
            int b;

            b = MaxChn[Bank, 6];

            G7dataGridView.RowTemplate = new DataGridViewRow();
            G7dataGridView.Columns.Add("col1", "No");
            G7dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G7dataGridView.Columns[0].Width = 40;
            G7dataGridView.Columns[1].Width = 100;
            
            
            // Same rule as in Group6Init: the opening tab held in Group, not this grid's own tab,
            // decides the edit mode.
            if (Group > 19) G7dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G7dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str71 = "No";
                string str72 = "";
                str71 += (i+1).ToString();
                int j = FreqTbl[Bank, 6, i];
                str72 += (j/1000).ToString();
                str72 += ".";
                str72 += ((j%1000)/100).ToString();
                str72 += ((j%100)/10).ToString();
                str72 += (j%10).ToString();
                G7dataGridView.Rows.Add(str71, str72);
            }
        }

        public void Group8Init()
        {
            int b;

            b = MaxChn[Bank, 7];

            G8dataGridView.RowTemplate = new DataGridViewRow();
            G8dataGridView.Columns.Add("col1", "No");
            G8dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G8dataGridView.Columns[0].Width = 40;
            G8dataGridView.Columns[1].Width = 100;
            
            
            if (Group > 19) G8dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G8dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str81 = "No";
                string str82 = "";
                str81 += (i+1).ToString();
                int j = FreqTbl[Bank, 7, i];
                str82 += (j/1000).ToString();
                str82 += ".";
                str82 += ((j%1000)/100).ToString();
                str82 += ((j%100)/10).ToString();
                str82 += (j%10).ToString();
                G8dataGridView.Rows.Add(str81, str82);
            }
        }

        public void Group9Init()
        {
            int b;

            b = MaxChn[Bank, 8];

            G9dataGridView.RowTemplate = new DataGridViewRow();
            G9dataGridView.Columns.Add("col1", "No");
            G9dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G9dataGridView.Columns[0].Width = 40;
            G9dataGridView.Columns[1].Width = 100;
            
            
            if (Group > 19) G9dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G9dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str91 = "No";
                string str92 = "";
                str91 += (i+1).ToString();
                int j = FreqTbl[Bank, 8, i];
                str92 += (j/1000).ToString();
                str92 += ".";
                str92 += ((j%1000)/100).ToString();
                str92 += ((j%100)/10).ToString();
                str92 += (j%10).ToString();
                G9dataGridView.Rows.Add(str91, str92);
            }
        }

        public void Group10Init()
        {
            int b;

            // Group10 reads group index 9, since each GroupNInit uses N-1 as its group index into
            // MaxChn and FreqTbl.
            b = MaxChn[Bank, 9];

            G10dataGridView.RowTemplate = new DataGridViewRow();
            G10dataGridView.Columns.Add("col1", "No");
            G10dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G10dataGridView.Columns[0].Width = 40;
            G10dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G10dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G10dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            
            for (int i = 0; i < b; ++i)
            {
                string str101 = "No";
                string str102 = "";
                str101 += (i+1).ToString();
                int j = FreqTbl[Bank, 9, i];
                str102 += (j/1000).ToString();
                str102 += ".";
                str102 += ((j%1000)/100).ToString();
                str102 += ((j%100)/10).ToString();
                str102 += (j%10).ToString();
                G10dataGridView.Rows.Add(str101, str102);
            }
        }

        public void Group11Init()
        {
            int b;

            b = MaxChn[Bank, 10];

            G11dataGridView.RowTemplate = new DataGridViewRow();
            G11dataGridView.Columns.Add("col1", "No");
            G11dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G11dataGridView.Columns[0].Width = 40;
            G11dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G11dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G11dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            
            for (int i = 0; i < b; ++i)
            {
                string str111 = "No";
                string str112 = "";
                str111 += (i+1).ToString();
                int j = FreqTbl[Bank, 10, i];
                str112 += (j/1000).ToString();
                str112 += ".";
                str112 += ((j%1000)/100).ToString();
                str112 += ((j%100)/10).ToString();
                str112 += (j%10).ToString();
                G11dataGridView.Rows.Add(str111, str112);
            }
        }

        public void Group12Init()
        {
            int b;

            b = MaxChn[Bank, 11];

            G12dataGridView.RowTemplate = new DataGridViewRow();
            G12dataGridView.Columns.Add("col1", "No");
            G12dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G12dataGridView.Columns[0].Width = 40;
            G12dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G12dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G12dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str121 = "No";
                string str122 = "";
                str121 += (i+1).ToString();
                int j = FreqTbl[Bank, 11, i];
                str122 += (j/1000).ToString();
                str122 += ".";
                str122 += ((j%1000)/100).ToString();
                str122 += ((j%100)/10).ToString();
                str122 += (j%10).ToString();
                G12dataGridView.Rows.Add(str121, str122);
            }
        }

        public void Group13Init()
        {
            int b;

            b = MaxChn[Bank, 12];

            G13dataGridView.RowTemplate = new DataGridViewRow();
            G13dataGridView.Columns.Add("col1", "No");
            G13dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G13dataGridView.Columns[0].Width = 40;
            G13dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G13dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G13dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            
            for (int i = 0; i < b; ++i)
            {
                string str131 = "No";
                string str132 = "";
                str131 += (i+1).ToString();
                int j = FreqTbl[Bank, 12, i];
                str132 += (j/1000).ToString();
                str132 += ".";
                str132 += ((j%1000)/100).ToString();
                str132 += ((j%100)/10).ToString();
                str132 += (j%10).ToString();
                G13dataGridView.Rows.Add(str131, str132);
            }
        }

        public void Group14Init()
        {
            int b;

            b = MaxChn[Bank, 13];

            G14dataGridView.RowTemplate = new DataGridViewRow();
            G14dataGridView.Columns.Add("col1", "No");
            G14dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G14dataGridView.Columns[0].Width = 40;
            G14dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G14dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G14dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str141 = "No";
                string str142 = "";
                str141 += (i+1).ToString();
                int j = FreqTbl[Bank, 13, i];
                str142 += (j/1000).ToString();
                str142 += ".";
                str142 += ((j%1000)/100).ToString();
                str142 += ((j%100)/10).ToString();
                str142 += (j%10).ToString();
                G14dataGridView.Rows.Add(str141, str142);
            }
        }

        public void Group15Init()
        {
            int b;

            b = MaxChn[Bank, 14];

            G15dataGridView.RowTemplate = new DataGridViewRow();
            G15dataGridView.Columns.Add("col1", "No");
            G15dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G15dataGridView.Columns[0].Width = 40;
            G15dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G15dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G15dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str151 = "No";
                string str152 = "";
                str151 += (i+1).ToString();
                int j = FreqTbl[Bank, 14, i];
                str152 += (j/1000).ToString();
                str152 += ".";
                str152 += ((j%1000)/100).ToString();
                str152 += ((j%100)/10).ToString();
                str152 += (j%10).ToString();
                G15dataGridView.Rows.Add(str151, str152);
            }
        }

        public void Group16Init()
        {
            int b;

            b = MaxChn[Bank, 15];

            G16dataGridView.RowTemplate = new DataGridViewRow();
            G16dataGridView.Columns.Add("col1", "No");
            G16dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G16dataGridView.Columns[0].Width = 40;
            G16dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G16dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G16dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str161 = "No";
                string str162 = "";
                str161 += (i+1).ToString();
                int j = FreqTbl[Bank, 15, i];
                str162 += (j/1000).ToString();
                str162 += ".";
                str162 += ((j%1000)/100).ToString();
                str162 += ((j%100)/10).ToString();
                str162 += (j%10).ToString();
                G16dataGridView.Rows.Add(str161, str162);
            }
        }

        public void Group17Init()
        {
            int b;

            b = MaxChn[Bank, 16];

            G17dataGridView.RowTemplate = new DataGridViewRow();
            G17dataGridView.Columns.Add("col1", "No");
            G17dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G17dataGridView.Columns[0].Width = 40;
            G17dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G17dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G17dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str171 = "No";
                string str172 = "";
                str171 += (i+1).ToString();
                int j = FreqTbl[Bank, 16, i];
                str172 += (j/1000).ToString();
                str172 += ".";
                str172 += ((j%1000)/100).ToString();
                str172 += ((j%100)/10).ToString();
                str172 += (j%10).ToString();
                G17dataGridView.Rows.Add(str171, str172);
            }
        }

        public void Group18Init()
        {
            int b;

            b = MaxChn[Bank, 17];

            G18dataGridView.RowTemplate = new DataGridViewRow();
            G18dataGridView.Columns.Add("col1", "No");
            G18dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G18dataGridView.Columns[0].Width = 40;
            G18dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G18dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G18dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str181 = "No";
                string str182 = "";
                str181 += (i+1).ToString();
                int j = FreqTbl[Bank, 17, i];
                str182 += (j/1000).ToString();
                str182 += ".";
                str182 += ((j%1000)/100).ToString();
                str182 += ((j%100)/10).ToString();
                str182 += (j%10).ToString();
                G18dataGridView.Rows.Add(str181, str182);
            }
        }

        public void Group19Init()
        {
            int b;

            b = MaxChn[Bank, 18];

            G19dataGridView.RowTemplate = new DataGridViewRow();
            G19dataGridView.Columns.Add("col1", "No");
            G19dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G19dataGridView.Columns[0].Width = 40;
            G19dataGridView.Columns[1].Width = 100;
            
            if (Group > 19) G19dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            else  G19dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str191 = "No";
                string str192 = "";
                str191 += (i+1).ToString();
                int j = FreqTbl[Bank, 18, i];
                str192 += (j/1000).ToString();
                str192 += ".";
                str192 += ((j%1000)/100).ToString();
                str192 += ((j%100)/10).ToString();
                str192 += (j%10).ToString();
                G19dataGridView.Rows.Add(str191, str192);
            }
        }

        /// <summary>
        /// Unlike Group6Init to Group19Init, this grid stays closed to user editing whatever tab
        /// the form opens on.
        /// </summary>
        public void Group20Init()
        {
            int b;

            b = MaxChn[Bank, 19];

            G20dataGridView.RowTemplate = new DataGridViewRow();
            G20dataGridView.Columns.Add("col1", "No");
            G20dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G20dataGridView.Columns[0].Width = 40;
            G20dataGridView.Columns[1].Width = 100;
            G20dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str201 = "No";
                string str202 = "";
                str201 += (i+1).ToString();
                int j = FreqTbl[Bank, 19, i];
                str202 += (j/1000).ToString();
                str202 += ".";
                str202 += ((j%1000)/100).ToString();
                str202 += ((j%100)/10).ToString();
                str202 += (j%10).ToString();
                G20dataGridView.Rows.Add(str201, str202);
            }
        }

        /// <summary>
        /// Fills the "Group User" tab from group index 20, the last group slice of MaxChn and
        /// FreqTbl.
        /// </summary>
        public void Group21Init()
        {
            int b;

            b = MaxChn[Bank, 20];

            G21dataGridView.RowTemplate = new DataGridViewRow();
            G21dataGridView.Columns.Add("col1", "No");
            G21dataGridView.Columns.Add("col2", "Frequency[Mhz]");
            G21dataGridView.Columns[0].Width = 40;
            G21dataGridView.Columns[1].Width = 100;
            G21dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;

            for (int i = 0; i < b; ++i)
            {
                string str211 = "No";
                string str212 = "";
                str211 += (i+1).ToString();
                int j = FreqTbl[Bank, 20, i];
                str212 += (j/1000).ToString();
                str212 += ".";
                str212 += ((j%1000)/100).ToString();
                str212 += ((j%100)/10).ToString();
                str212 += (j%10).ToString();
                G21dataGridView.Rows.Add(str211, str212);
            }
        }

        /// <summary>
        /// Runs when the form is first shown: clears any earlier selection, builds all 21 grids
        /// from the current Bank, opens the tab given by Group and sets the caption. The public
        /// fields are read here, so changes made to them after loading do not reach the grids.
        /// </summary>
        private void GroupChannelFm_Load(object sender, System.EventArgs e)
        {
			// Clearing Index first means a form closed with Cancel reports 0, even if Index held
			// another value before the form was shown.
			Index = 0;

            // Each call reads MaxChn and FreqTbl for Bank, so both arrays must be filled before
            // the form is shown.
            Group1Init();
            Group2Init();
            Group3Init();
            Group4Init();
            Group5Init();
            Group6Init();
            Group7Init();
            Group8Init();
            Group9Init();
            Group10Init();
            Group11Init();
            Group12Init();
            Group13Init();
            Group14Init();
            Group15Init();
            Group16Init();
            Group17Init();
            Group18Init();
            Group19Init();
            Group20Init();
            Group21Init();

			// Group is zero-based and maps straight to the tab position, Group1 at 0 through the
			// user tab at 20.
			GrouptabControl.SelectedIndex = Group;
			
			// The caption is built here as well as in GrouptabControl_SelectedIndexChanged because
			// assigning 0, the tab control's current index, raises no change event, so opening on
			// the first tab would otherwise keep the designer caption "GroupChannelFm".
			String str = "Port ";
			
			// Port and the tab index are both shown one-based: Port 0 with tab index 4 gives "Port
			// 1 Grp/Chn Select 5 of 21".
			str += (Port+1).ToString();
			str += " Grp/Chn Select ";

			str += (GrouptabControl.SelectedIndex+1).ToString();
			str += " of 21";
			
			this.Text = str;
			// Hiding the control box removes the title-bar buttons, so the ways out offered on the
			// form are a row click and the Cancel button.
			this.ControlBox = false;
        }

        /// <summary>
        /// Keeps the caption's group number in step with the tab the user moves to; it changes none
        /// of Group, Index or Channel.
        /// </summary>
        private void GrouptabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			String str = "Port ";
			
			str += (Port+1).ToString();
			str += " Grp/Chn Select ";

			str += (GrouptabControl.SelectedIndex+1).ToString();
			str += " of 21";
			
			this.Text = str;
        }

        /// <summary>
        /// G1dataGridView_CellMouseClick to G21dataGridView_CellMouseClick share one shape: a left
        /// click on a real row records the grid's one-based tab number in Index and the row in
        /// Channel, then closes the form. The caller must read Index and Channel together, since
        /// Channel alone does not say which group it belongs to.
        /// </summary>
        private void G1dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only left clicks on a channel's row choose it. Right and middle clicks, and clicks on
            // the header row or on the empty new row, leave the dialog open.
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G1dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                // Group1 reports 1, one more than its tab position 0 and its group index in
                // FreqTbl.
                Index = 1;
                // The row is also the third index into FreqTbl, so FreqTbl[Bank, Index - 1,
                // Channel] is the frequency shown in the clicked row.
                Channel = e.RowIndex;
                // Closing here sets no DialogResult; a non-zero Index is what tells the caller a
                // channel was chosen.
                this.Close();
            }
        }

        /// <summary>
        /// Same as the Group1 handler with Index 2; the IsNewRow test skips the empty new row the
        /// grid shows below the channels.
        /// </summary>
        private void G2dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G2dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 2;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G3dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G3dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 3;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G4dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G4dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 4;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G5dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G5dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 5;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G6dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G6dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 6;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G7dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G7dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 7;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G8dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G8dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 8;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G9dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G9dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 9; 
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G10dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G10dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 10;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G11dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G11dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 11;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G12dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G12dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 12;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G13dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G13dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 13;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G14dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G14dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 14;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G15dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G15dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 15;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G16dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G16dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 16;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G17dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G17dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 17;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G18dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G18dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 18;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G19dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G19dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                Index = 19;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G20dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G20dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                // The tab labelled "Group20" reports 20, and the user tab after it reports 21.
                Index = 20;
                Channel = e.RowIndex;
                this.Close();
            }
        }

        private void G21dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && !G21dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                // The user group reports Index 21, one past Group20's 20.
                Index = 21;
                // Channel is the zero-based row index, so row "No1" gives 0.
                Channel = e.RowIndex;
                this.Close();
            }
        }

        /// <summary>
        /// Closes without touching Index or Channel, so Index stays at the 0 written in Load and
        /// Channel keeps whatever value it held before the form was shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
