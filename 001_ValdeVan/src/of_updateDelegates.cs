/*
 * Declares global delegate types for three callbacks: a designating system change, opening
 * designation options from a parent form, and updating a component ID preview.
 */
using System;
using System.Windows.Forms;

#region Klasse fuer Callback Delegate Designationssysteme

public delegate void DesignationSystemChangedCallbackDelegate( GalriVia.FTComponent.DesignatingSystem designatingSystem );

#endregion

#region Klasse fuer Callback Delegate OpenDesgOptsCallBack

public delegate void OpenDesgOptsCallBackDelegate( Form ParentDlg );

#endregion

#region Klasse fuer Callback Delegate UpdateFullComponentIDPreview

public delegate void UpdateFullComponentIDPreviewDelegate( string id );

#endregion
