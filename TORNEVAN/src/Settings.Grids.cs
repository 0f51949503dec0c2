using System;
using SourceGrid2;
using FileManager;
namespace TORNEVAN
{
	public partial class Settings
	{
		/// <summary>
		/// Row indexes of the system operation grid, in the order InitializeSystemOperation builds.
		/// </summary>
		public enum SystemOperationRowValues
		{
			CONTROL_INPUT = 0
		}

		/// <summary>
		/// Row indexes of the control output grid, in the order InitializeControlOutput builds:
		/// 1 is the BGM sync output time, 2 the CM sync output mode and 3 the CM sync output time.
		/// </summary>
		public enum ControlOutputRowValues
		{
			STOP_PULSE_TRAP = 1,
			START_PULSE_TRIP = 2,
			START_PULSE_TYPE = 3
		}

		/// <summary>
		/// Columns of the control output grid: the combo or minutes cell, and the seconds cell.
		/// </summary>
		public enum ControlOutputGridCol
		{
			SELECTED_VALUE = 1,
			CONV_VALUE = 3
		}

		//form load; reads the active project's setup and key files and builds the grids
		private void Form1_Load(object sender, System.EventArgs e)
		{
			try
			{
				EnableScreen(false);
				// The project has already opened both files; the screen works on those objects.
				_setupFile = AppUtil.GetActiveProject().GetSetUPFile();
				_keyFile = AppUtil.GetActiveProject().GetKeyFile();
				// The control-input arrays always hold BinaryCISecCount rows, whatever the mode,
				// as GetControlInputDataFromFile and a switch to binary mode need.
				_settingsData = new SettingsScreenData();
				_settingsData.ControlInput = new KeyFileData((int)FileManagerUtil.BinaryCISecCount);
				_settingsData.FunctionKey = new KeyFileData(_functionKeyRowCount);
				_clipboardData = new ClipboardRows(0);

				// The data is read before each grid is built, since the grids show it. The system
				// operation grid comes first: the other grids take its widths and mode.
				GetSystemOperationDataFromFile();
				GetControlOutputDataFromFile();
				GetReproductionDataFromFile();
				InitializeSystemOperation();
				InitializeControlOutput();
				InitializeReproductionSetting();

				//control input grid; wired here once because InitializeControlInput runs again on a mode change
				_controlInputBehaviour = new ControlInputBehaviour(this);
				grdControlInput.GettingCell+=new PositionEventHandler(grdControlInput_GettingCell);
				grdControlInput.Selection.SelectionChange+=new SelectionChangeEventHandler(CIP_Selection_SelectionChange);
				grdControlInput.ContextMenu = mnuControlIP;
				mnuCIPEdit.Click += new EventHandler(mnuCIPEdit_Click);
				mnuCIPCopy.Click += new EventHandler(mnuCIPCopy_Click);
				mnuCIPCut.Click += new EventHandler(mnuCIPCut_Click);
				mnuCIPDel.Click += new EventHandler(mnuCIPDel_Click);
				mnuCIPPaste.Click += new EventHandler(mnuCIPPaste_Click);
				GetControlInputDataFromFile();
				InitializeControlInput();

				//function key grid
				grdFunctionKey.Selection.SelectionChange+=new SelectionChangeEventHandler(FK_Selection_SelectionChange);
				GetFunctionKeyDataFromFile();
				InitializeFunctionKey();

				//nothing is selected yet: edit menu and context menu items follow that
				CIP_Selection_SelectionChange(null,null);
				FK_Selection_SelectionChange(null,null);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
			finally
			{
				EnableScreen(true);
			}
		}

		//copies the selected rows of a key grid to the internal clipboard (copy, cut) and clears them (cut, delete)
		private void CopyToClipboard(ref SourceGrid2.GridVirtual grid, GRIDUPDATEMODE mode)
		{
			// Both key grids share one clipboard. Rows go in selection order, grid row minus 1
			// being the data index; the header row is skipped. Each row is copied as shown, and
			// paste decides what a special entry becomes on its target row.
			KeyFileData keyData = (grid == grdControlInput) ? _settingsData.ControlInput : _settingsData.FunctionKey;
			int copyCount = 0;
			for(int selPt=0;selPt<grid.Selection.SelectedRows.Length;selPt++)
			{
				if(grid.Selection.SelectedRows[selPt].Index-1 >= 0)
				{
					copyCount++;
				}
			}
			if(mode != GRIDUPDATEMODE.UPDATEMODE_DEL)
			{
				_clipboardData = new ClipboardRows(copyCount);
			}
			int copyPt = 0;
			for(int selPt=0;selPt<grid.Selection.SelectedRows.Length;selPt++)
			{
				int rowIndex = grid.Selection.SelectedRows[selPt].Index-1;
				if(rowIndex < 0)  //title row
				{
					continue;
				}
				if(mode != GRIDUPDATEMODE.UPDATEMODE_DEL)
				{
					ClipboardData rowData = new ClipboardData();
					rowData.PLName = keyData.PLName.GetValue(rowIndex).ToString();
					rowData.RepMode = keyData.RepMode.GetValue(rowIndex).ToString();
					rowData.RepFreq = keyData.RepFreq.GetValue(rowIndex).ToString();
					rowData.IntTime = keyData.IntTime.GetValue(rowIndex).ToString();
					rowData.Shuffle = keyData.Shuffle.GetValue(rowIndex).ToString();
					rowData.Emergency = keyData.Emergency.GetValue(rowIndex).ToString();
					_clipboardData.DataCopied.SetValue(rowData,copyPt++);
				}
				// Cut and delete leave the row empty, not the none marker, so that paste can fill
				// it again. An empty row is saved as none.
				if(mode != GRIDUPDATEMODE.UPDATEMODE_COPY)
				{
					keyData.PLName.SetValue(string.Empty,rowIndex);
					keyData.RepMode.SetValue(string.Empty,rowIndex);
					keyData.RepFreq.SetValue(string.Empty,rowIndex);
					keyData.IntTime.SetValue(string.Empty,rowIndex);
					keyData.Shuffle.SetValue(string.Empty,rowIndex);
					keyData.Emergency.SetValue(string.Empty,rowIndex);
				}
			}
			if(mode != GRIDUPDATEMODE.UPDATEMODE_COPY)
			{
				SetDirty(true);
			}
			grid.Refresh();
			if(grid == grdControlInput)
			{
				CIP_Selection_SelectionChange(null,null);
			}
			else
			{
				FK_Selection_SelectionChange(null,null);
			}
		}
	}
}
