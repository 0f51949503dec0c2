using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using CMFile				= FileManager.CMListFile;
using SourceGrid2;

namespace TORNEVAN
{
	public partial class OriginalCM : CommonForm
	{
		#region Initialize

		/// <summary>
		/// Builds the device CM slots (001-999) from CM.LST and the virtual grid that shows them
		/// </summary>
		private void InitializeDeviceCmGrid()
		{
			grdDeviceCM.Top = lblDCM.Bottom;
			// The grid height is _gridHeightPercent percent of the form height; for example, a 600
			// px form at 40 percent gives 240 px.
			grdDeviceCM.Height = (int)(this.Height / 100F * _gridHeightPercent);

			grdDeviceCM.GettingCell += new PositionEventHandler(grdDeviceCM_GettingCell);
			grdDeviceCM.ContextMenuStyle = ContextMenuStyle.CellContextMenu;
			grdDeviceCM.ContextMenu = mnuDeviceCmCntxtMenu;
			mnuDCMDel.Click += new EventHandler(mnuDCMDel_Click);
			// The Delete item is taken off this menu, so its Click handler runs only if the item
			// is put back.
			if (mnuDeviceCmCntxtMenu.MenuItems.Contains(mnuDCMDel))
			{
				mnuDeviceCmCntxtMenu.MenuItems.Remove(mnuDCMDel);
			}

			grdDeviceCM.FixedRows = _fixedRows;
			grdDeviceCM.FixedColumns = _fixedCols;
			// One extra row for each fixed row, so slot i shows in grid row i + _fixedRows.
			grdDeviceCM.Redim(_deviceCMRowCount + _fixedRows, _deviceCMColCount);
			grdDeviceCM.Selection.SelectionMode = GridSelectionMode.Row;
			grdDeviceCM.Selection.EnableMultiSelection = true;

			#region Slot Data

			// CM.LST holds one key per slot (cm001=...) and the slot count, as FillCmList writes them
			_deviceCMData = new DeviceCMData(_deviceCMRowCount);
			CMFile cmFile = GetCMFile();
			// A count that is not an integer throws. A count above the number of rows is cut down
			// to the number of rows.
			int cmCount = Math.Min(int.Parse(cmFile.CMList.GetValue(_cmCategory, _cmCountKey)), _deviceCMRowCount);
			string LibraryDirectory = AppUtil.GetFolderSettings().CMLib;

			for (int i = 0; i < _deviceCMRowCount; i++)
			{
				// Every slot is reset first, so a slot with no name or no library file shows only
				// its number.
				_deviceCMData.SNo.SetValue(i + 1, i);
				_deviceCMData.CM.SetValue(string.Empty, i);
				_deviceCMData.NoChannel.SetValue(string.Empty, i);
				_deviceCMData.SampFreq.SetValue(string.Empty, i);
				_deviceCMData.CMFormat.SetValue(string.Empty, i);

				// Index i reads the key for slot i + 1.
				string cmName = (i < cmCount) ? cmFile.CMList.GetValue(_cmCategory, string.Format(_cmKey, i + 1)) : null;
				if (cmName == null || cmName == string.Empty)
				{
					continue;
				}
				_deviceCMData.CM.SetValue(cmName, i);

				//The file properties are read from the library file of the slot
				string fullName = LibraryDirectory + "/" + cmName;
				if (!File.Exists(fullName))
				{
					continue;
				}

				uint dataPos, wavePos, audioFormatPos, waveDataLengthPos, 
					byteRatePos, ulawByteRatePos, frequencyPos,
					nChannlesPos, riffReturn;
				dataPos = 0; wavePos = 0; audioFormatPos = 0; waveDataLengthPos = 0; 
				byteRatePos = 0; ulawByteRatePos = 0; frequencyPos = 0;
				nChannlesPos = 0; riffReturn = 0;

				// The out values are taken by position: the third is read as the channel count,
				// the seventh as the format and the last as the sampling rate.
				RiffMgr.GetRiffInfo(fullName, ref wavePos, ref dataPos, ref nChannlesPos, 
					ref riffReturn, ref ulawByteRatePos, ref byteRatePos, 
					ref audioFormatPos, ref waveDataLengthPos, ref frequencyPos);

				_deviceCMData.NoChannel.SetValue(nChannlesPos.ToString(), i);
				// Float division keeps the fraction; for example, with a unit of 1000, 8000 gives
				// 8.
				float sampFreq = (float) frequencyPos/_sampleFreqUnit;
				_deviceCMData.SampFreq.SetValue(string.Format("{0}{1}", sampFreq, _sampleFreqUnitSuffix), i);

				// A format that matches neither value leaves the format column empty.
				if (audioFormatPos == _format1)
				{
					_deviceCMData.CMFormat.SetValue(AppUtil.GetMessage("ID_OCM_LPC"), i);
				}
				else if (audioFormatPos == _format2)
				{
					_deviceCMData.CMFormat.SetValue(AppUtil.GetMessage("ID_OCM_ULAW"), i);
				}
			}

			#endregion Slot Data

			#region Column Templates

			// These three arrays run in parallel with one entry per column, and each needs
			// _deviceCMColCount entries.
			Array[] columnData = new Array[] {_deviceCMData.SNo, _deviceCMData.CM, _deviceCMData.NoChannel,
												 _deviceCMData.SampFreq, _deviceCMData.CMFormat};
			string[] captions = new string[] {"ID_OCM_NO", "ID_OCM_DEVICECM", "ID_OCM_CHNL", "ID_OCM_SAMPFREQ", "ID_OCM_FORMAT"};
			ContentAlignment[] alignments = new ContentAlignment[] {ContentAlignment.MiddleCenter, ContentAlignment.MiddleLeft,
																	   ContentAlignment.MiddleRight, ContentAlignment.MiddleRight, ContentAlignment.MiddleLeft};

			_deviceCMColHeader = new CellColumnTemplate[_deviceCMColCount];
			_deviceCMColData = new SourceGrid2.Cells.Virtual.CellVirtual[_deviceCMColCount];

			for (int i = 0; i < _deviceCMColCount; i++)
			{
				_deviceCMColHeader[i] = new CellColumnTemplate(AppUtil.GetMessage(captions[i]));
				_deviceCMColHeader[i].TextAlignment = alignments[i];

				CellDataTemplate dataTemplate = new CellDataTemplate(columnData[i], (i == 0) ? typeof(int) : typeof(string));
				dataTemplate.OCMRef = this;
				dataTemplate.TextAlignment = alignments[i];
				dataTemplate.EnableEdit = false;
				_deviceCMColData[i] = dataTemplate;
			}

			//The slot number column looks like a row header
			_deviceCMColData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
			_deviceCMColData[0].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

			for (int i = 0; i < _deviceCMColCount; i++)
			{
				_deviceCMColData[i].BindToGrid(grdDeviceCM);
				_deviceCMColHeader[i].BindToGrid(grdDeviceCM);
				grdDeviceCM.Columns[i].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			}

			#endregion Column Templates

			grdDeviceCM.Columns[0].Width = _gridHeightPercent;
			ResizeDCMColumns();
			// Row 1 is the first slot when there is one fixed row.
			SelectGridRow(ref grdDeviceCM, 1);
		}

		#endregion Initialize
	}
}
