using System;
using System.IO;
using System.Drawing;
using SourceGrid2;
using FileManager;

namespace TORNEVAN
{
    public partial class OriginalBGM : CommonForm
    {
        #region Helpers

        /// <summary>
        /// Builds the device BGM slots (001-999) from BGM.LST and the virtual grid that shows them.
        /// </summary>
        private void InitializeDeviceBgmGrid()
        {
            this.grdDeviceBGM.Top = this.lblDBGM.Bottom;
            // The grid height is _gridHeightPercent percent of the form height; for example, a 600
            // px form at 40 percent gives 240 px.
            this.grdDeviceBGM.Height = (int)(Height / 100.0 * _gridHeightPercent);

            this.grdDeviceBGM.GettingCell += new PositionEventHandler(this.grdDeviceBGM_GettingCell);
            this.grdDeviceBGM.ContextMenuStyle = ContextMenuStyle.CustomSelection;
            this.grdDeviceBGM.ContextMenu = this.mnuDeviceBgmCntxtMenu;
            this.mnuDBGMDel.Click += new System.EventHandler(this.mnuDBGMDel_Click);
            // The Delete item is taken off this menu, so its Click handler runs only if the item
            // is put back.
            if (this.mnuDeviceBgmCntxtMenu.MenuItems.Contains(this.mnuDBGMDel))
            {
                this.mnuDeviceBgmCntxtMenu.MenuItems.Remove(this.mnuDBGMDel);
            }

            this.grdDeviceBGM.FixedRows = _fixedRows;
            this.grdDeviceBGM.FixedColumns = _fixedCols;
            // One extra row for each fixed row, so slot i shows in grid row i + _fixedRows.
            this.grdDeviceBGM.Redim(_deviceBGMRowCount + _fixedRows, _deviceBGMColCount);
            this.grdDeviceBGM.Selection.SelectionMode = GridSelectionMode.Row;
            this.grdDeviceBGM.Selection.EnableMultiSelection = true;

            // BGM.LST holds one key per slot (bgm001=...) and the slot count, as FillBgmList writes
            // them.
            this._deviceBGMData = new DeviceBGMData(_deviceBGMRowCount);
            BGMListFile bgmFile = this.GetBGMFile();
            // A count that is not an integer throws. A count above the number of rows is cut down
            // to the number of rows, so slots past it stay empty.
            int bgmCount = Math.Min(Int32.Parse(bgmFile.BGMList.GetValue(_bgmCategory, _bgmCountKey)), _deviceBGMRowCount);
            string bgmLibPath = (AppUtil.GetFolderSettings()).BGMLib;

            for (int i = 0; i < _deviceBGMRowCount; i++)
            {
                // Every slot is reset first, so a slot past the count, with no name, or with no
                // library file shows only its number.
                this._deviceBGMData.SNo.SetValue(i + 1, i);
                this._deviceBGMData.BGM.SetValue(string.Empty, i);
                this._deviceBGMData.NoChannel.SetValue(string.Empty, i);
                this._deviceBGMData.SampFreq.SetValue(string.Empty, i);
                this._deviceBGMData.BitRate.SetValue(string.Empty, i);

                // Keys are numbered from 1, so index i reads the key for slot i + 1.
                string bgmName = (i < bgmCount) ? bgmFile.BGMList.GetValue(_bgmCategory, string.Format(_bgmKey, i + 1)) : null;
                if (bgmName == null || bgmName == string.Empty)
                {
                    continue;
                }
                this._deviceBGMData.BGM.SetValue(bgmName, i);

                // The file properties are read from the library file of the slot.
                string selectedFile = bgmLibPath + "/" + bgmName;
                if (!File.Exists(selectedFile))
                {
                    continue;
                }

                uint fmtSize = 0;
                uint fmtId = 0;      // format ID
                uint avgBytPerSec = 0;
                uint blkSiz = 0, bitsPerSamp = 0, byteCount = 0;
                uint chNum = 0, samplesPerSec = 0, timeLen = 0;

                // The out values are taken by position: the third is read as the channel count,
                // the first as the byte rate and the last as the sampling rate.
                RiffMgr.GetRiffInfo(selectedFile, ref avgBytPerSec, ref fmtSize, ref chNum, ref bitsPerSamp,
                                    ref byteCount, ref blkSiz, ref fmtId, ref timeLen, ref samplesPerSec);
                this._deviceBGMData.NoChannel.SetValue(chNum.ToString(), i);
                // Float division keeps the fraction; for example, with a unit of 1000, 44100 gives
                // 44.1.
                float temp = (float)samplesPerSec / _hertzUnit;
                this._deviceBGMData.SampFreq.SetValue(temp + _sampleFreqUnitSuffix, i);
                // Integer division drops the remainder; for example, with a unit of 1000, 16050
                // gives 16.
                avgBytPerSec /= _bitRateUnit;
                this._deviceBGMData.BitRate.SetValue(avgBytPerSec + _bitRateUnitSuffix, i);
            }

            // These three arrays run in parallel with one entry per column, and each needs
            // _deviceBGMColCount entries.
            Array[] columnData = new Array[] { this._deviceBGMData.SNo, this._deviceBGMData.BGM, this._deviceBGMData.NoChannel,
                                               this._deviceBGMData.SampFreq, this._deviceBGMData.BitRate };
            string[] captions = new string[] { "ID_OCM_NO", "ID_OBGM_DEVICEBGM", "ID_OCM_CHNL", "ID_OCM_SAMPFREQ", "ID_OCM_BITRATE" };
            ContentAlignment[] alignments = new ContentAlignment[] { ContentAlignment.MiddleCenter, ContentAlignment.MiddleLeft,
                                                                     ContentAlignment.MiddleRight, ContentAlignment.MiddleRight, ContentAlignment.MiddleRight };

            this._deviceBGMColHeader = new CellColumnTemplate[_deviceBGMColCount];
            this._deviceBGMColData = new SourceGrid2.Cells.Virtual.CellVirtual[_deviceBGMColCount];

            for (int i = 0; i < _deviceBGMColCount; i++)
            {
                this._deviceBGMColHeader[i] = new CellColumnTemplate(AppUtil.GetMessage(captions[i]));
                this._deviceBGMColHeader[i].TextAlignment = alignments[i];

                // Only the slot number column holds int; the others hold text.
                CellDataTemplate dataTemplate = new CellDataTemplate(columnData[i], (i == 0) ? typeof(int) : typeof(string));
                dataTemplate.OBGMRef = this;
                dataTemplate.TextAlignment = alignments[i];
                dataTemplate.EnableEdit = false;
                this._deviceBGMColData[i] = dataTemplate;
            }

            // The slot number column looks like a row header.
            this._deviceBGMColData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
            this._deviceBGMColData[0].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

            for (int i = 0; i < _deviceBGMColCount; i++)
            {
                this._deviceBGMColData[i].BindToGrid(this.grdDeviceBGM);
                this._deviceBGMColHeader[i].BindToGrid(this.grdDeviceBGM);
                this.grdDeviceBGM.Columns[i].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            }

            this.grdDeviceBGM.Columns[0].Width = _gridHeightPercent;
            ResizeDBGMColumns();
            // Row 1 is the first slot when there is one fixed row.
            SelectGridRow(ref this.grdDeviceBGM, 1);
        }

        #endregion
    }
}
