/*
 * Each public verb forwards unchanged to its protected hook, so a screen changes behaviour only by
 * overriding the hook. Unless overridden, the hooks answer as follows: IsDirty reports the
 * DirtyForm flag, Save and BeforeDisconnect answer true, FormClose closes the form, and the rest
 * do nothing.
 */
using System;
using System.Windows.Forms;

namespace TORNEVAN
{
	/// <summary>
	/// Base of every screen shown in the main window's frame. MainForm calls the public verbs,
	/// which route to the protected hooks the screens override; the screens keep DirtyForm.
	/// </summary>
	public class CommonForm : Form
	{
		private bool _dirtyForm = false;

		protected bool DirtyForm
		{
			get { return _dirtyForm; }
			set { _dirtyForm = value; }
		}

		public bool IsDirty() { return OnIsDirty(); }
		public bool Save() { return OnSave(); }
		public void FormClose() { OnClose(); }
		public void Cut() { OnCut(); }
		public void Copy() { OnCopy(); }
		public void Paste() { OnPaste(); }
		public void Modify() { OnModify(); }
		public void Insert() { OnInsert(); }
		public void Delete() { OnDelete(); }
		public void ExportToCSV() { OnExportToCSV(); }
		public void EdiMenuPopup() { OnEdiMenuPopup(); }
		public bool BeforeDisconnect() { return OnBeforeDisconnect(); }
		public void DeviceChanged() { OnDeviceChanged(); }

		/// <summary>
		/// A screen that only sets DirtyForm on edits needs no override here.
		/// </summary>
		protected virtual bool OnIsDirty() { return DirtyForm; }
		protected virtual bool OnSave() { return true; }
		/// <summary>
		/// Screens that need cleanup before closing override this and should still close the form.
		/// </summary>
		protected virtual void OnClose() { Close(); }
		protected virtual void OnCut() { }
		protected virtual void OnCopy() { }
		protected virtual void OnPaste() { }
		protected virtual void OnModify() { }
		protected virtual void OnInsert() { }
		protected virtual void OnDelete() { }
		protected virtual void OnExportToCSV() { }
		protected virtual void OnEdiMenuPopup() { }
		protected virtual bool OnBeforeDisconnect() { return true; }
		protected virtual void OnDeviceChanged() { }
		/// <summary>
		/// No public verb in this class forwards to this hook, so only subclasses can invoke it.
		/// </summary>
		protected virtual void OnCommunication_Event() { }
	}
}
