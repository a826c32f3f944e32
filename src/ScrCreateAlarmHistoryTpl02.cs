/*
 * Creates a new alarm history from a small form. When the form opens, the database picker is
 * greyed out and filled with the known database connections. The mode combo box controls whether
 * that picker is active. The button passes the typed name, and a database name only when mode
 * index 1 is chosen, to SVAlarms.Create and shows the outcome in Label3. The Document setter must
 * run before any handler, because it fills every control field that the handlers read. Dispose
 * releases those controls and clears the window reference, which is static and therefore shared.
 */
using System;
using System.Linq;

namespace SmartView.CustomLogic {
   using Graphics;
   using Graphics.Objects.ScriptObjects;
   using Kernel.Logic;
   using Kernel.Tag;
   using Kernel.AppClient;
   using PHIFunctionLibrary.Libs;

   /// <summary>
   ///  Script of the document. Add your custom logic here.<br />
   /// In this class you have access to Window and all the Buttons, Checkboxes, ... in the document.<br />
   /// You can access the properties related to those objects, and register for Mouse Events.<br />
   /// Events always precede with the name of the button/object eg. <br />
   /// </summary>
   public class ScrCreateAlarmHistoryTpl02: IDocumentLogic, IDisposable {
      #region Auto-Generated User Interface Code - NEVER EDIT OR REMOVE IT

      #region accessing GWindow

      /// <summary>
      /// Static, so every instance of this class shares one window. It is set in the Document
      /// setter and nulled in Dispose, so the window helpers below throw NullReferenceException
      /// before the setter runs or after any instance is disposed.
      /// </summary>
      private static IGWindow m_oWindow;

      /// <summary>
      /// Reference to the script document itself.
      /// </summary>
      public IGDocumentWrapper Document {
         // Each control is fetched by its designer name and cast to its interface. If a name is
         // renamed in the designer, the matching field here must change too, or the handlers will
         // not reach that control.
         set {
            m_oWindow = value.getWindow();
            m_TextBox1 = (ITextBox)value.getScriptGraphicObjectByName("TextBox1");
            m_Label1 = (ILabel)value.getScriptGraphicObjectByName("Label1");
            m_Button1 = (IButton)value.getScriptGraphicObjectByName("Button1");
            m_Label3 = (ILabel)value.getScriptGraphicObjectByName("Label3");
            m_GroupBox4 = (IGroupbox)value.getScriptGraphicObjectByName("GroupBox4");
            m_ComboBox4 = (IComboBox)value.getScriptGraphicObjectByName("ComboBox4");
            m_Label12 = (ILabel)value.getScriptGraphicObjectByName("Label12");
            m_Label13 = (ILabel)value.getScriptGraphicObjectByName("Label13");
            m_CmbDB = (IComboBox)value.getScriptGraphicObjectByName("CmbDB");
         }
      }

      #endregion ////////////////////////////////////////////// END accessing GWindow


      #region accessing Window Class

      /// <summary>
      /// This script runs either 
      /// at runtime, as a popup window: m_oWindow = any active or open GWindow
      /// at designtime, in the editor : m_oWindow = the current GWindow for which this script applies to.
      /// </summary>
      private static IGWindow Window {
         get {
            return m_oWindow;
         }
      }

      /// <summary>
      /// This and the properties and methods down to Print forward straight to the shared window,
      /// with no null check of their own.
      /// </summary>
      private static double Width {
         get {
            return m_oWindow.Width;
         }
         set {
            m_oWindow.Width = value;
         }
      }

      private static double Height {
         get {
            return m_oWindow.Height;
         }
         set {
            m_oWindow.Height = value;
         }
      }

      private static double Left {
         get {
            return m_oWindow.Left;
         }
         set {
            m_oWindow.Left = value;
         }
      }
      private static double Top {
         get {
            return m_oWindow.Top;
         }
         set {
            m_oWindow.Top = value;
         }
      }
      private static string Title {
         get {
            return m_oWindow.Title;
         }
         set {
            m_oWindow.Title = value;
         }
      }
      private static void Maximize() {
         m_oWindow.Maximize();
      }
      private static void Minimize() {
         m_oWindow.Minimize();
      }
      private static void Restore() {
         m_oWindow.Restore();
      }
      private static void Close( ) {
         m_oWindow.Close();
      }
      private static void Print(string title ) {
         m_oWindow.Print(title);
      }
      #endregion ////////////////////////////////////////////// END accessing Window Class

      #region accessing properties and events : TextBox1

      private ITextBox m_TextBox1;
      private ITextBox TextBox1 {
         get {
            return m_TextBox1;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : TextBox1

      #region accessing properties and events : Label1

      private ILabel m_Label1;
      private ILabel Label1 {
         get {
            return m_Label1;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : Label1

      #region accessing properties and events : Button1

      private IButton m_Button1;
      private IButton Button1 {
         get {
            return m_Button1;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : Button1

      #region accessing properties and events : Label3

      private ILabel m_Label3;
      private ILabel Label3 {
         get {
            return m_Label3;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : Label3

      #region accessing properties and events : GroupBox4

      private IGroupbox m_GroupBox4;
      private IGroupbox GroupBox4 {
         get {
            return m_GroupBox4;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : GroupBox4

      #region accessing properties and events : ComboBox4

      private IComboBox m_ComboBox4;
      private IComboBox ComboBox4 {
         get {
            return m_ComboBox4;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : ComboBox4

      #region accessing properties and events : Label12

      private ILabel m_Label12;
      private ILabel Label12 {
         get {
            return m_Label12;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : Label12

      #region accessing properties and events : Label13

      private ILabel m_Label13;
      private ILabel Label13 {
         get {
            return m_Label13;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : Label13

      #region accessing properties and events : CmbDB

      private IComboBox m_CmbDB;
      private IComboBox CmbDB {
         get {
            return m_CmbDB;
         }
      }
      #endregion ////////////////////////////////////////////// END accessing properties and events : CmbDB


      #endregion ////////////////////////////////////////////// END Auto-Generated User Interface Code - NEVER EDIT OR REMOVE IT

      #region Auto-Generated software runtime logic code support routines, SUPPORT ROUTINES - NEVER EDIT OR REMOVE IT

      /// <summary>
      /// Ignores both arguments, so this document keeps no screen tags.
      /// </summary>
      public void setScreenTag( string varName, ScriptTagWrapper tag ) {
      }

      /// <summary>
      /// Always returns null, so no screen tag is ever found through this document.
      /// </summary>
      public ScriptTagWrapper getScreenTag( string varName ) {
         return null;
      }

      /// <summary>
      /// Strips the leading '#' from the first dotted segment, looks up that tag, and keeps the
      /// last '/' segment of its name. It then re-appends any remaining dotted segments before
      /// normalizing. For example, "#T.A.B" becomes the last path part of T's name plus ".A.B".
      /// Because getScreenTag returns null here, reading _Name throws, the catch swallows it, and
      /// the method returns null.
      /// </summary>
      public object getScreenTagValue( string screenTagExpr ) {

         try {
            string[] parsedScreenTagExpr = new string[] { screenTagExpr };
            // An expression without a dot stays as a single-element array, so the loop further
            // down is skipped.
            if( screenTagExpr.Contains( '.' ) ) {
               parsedScreenTagExpr = screenTagExpr.Split( '.', StringSplitOptions.None );
            }
            string tagId = getScreenTag( parsedScreenTagExpr[ 0 ].Replace( "#", "" ) )._Name.Split( '/', StringSplitOptions.None ).Last( );

            if( parsedScreenTagExpr.Length > 1 ) {
               for( int i = 1 ; i < parsedScreenTagExpr.Length ; i++ ) {
                  tagId += "." + parsedScreenTagExpr[ i ];
               }
            }
            return ScreenTagItem.NormalizeRuntimeCall( tagId );
         } catch {
         }
         return null;
      }

      public event ScreenTagChangingHandler ScreenTagChanging;

      /// <summary>
      /// If the event already has subscribers, any copy of this handler is removed before it is
      /// added, so one handler is never attached twice.
      /// </summary>
      public void RegisterOnScreenTagChanging( ScreenTagChangingHandler handler ) {
         if( ScreenTagChanging == null )
            ScreenTagChanging += handler;
         else {
            UnregisterOnScreenTagChanging( handler );
            ScreenTagChanging += handler;
         }
      }

      public void UnregisterOnScreenTagChanging( ScreenTagChangingHandler handler ) {
         if( ScreenTagChanging != null ) {
            // GetInvocationList returns a snapshot, so removing entries inside the loop does not
            // disturb the iteration. A subscriber matches when its method and target object are
            // the same as the handler's, even if it is a different delegate instance.
            foreach( var del in ScreenTagChanging.GetInvocationList( ) ) {
               if( del.Method == handler.Method && del.Target == handler.Target ) {
                  ScreenTagChanging -= ( ScreenTagChangingHandler )del;
               }
            }
         }
      }

      /// <summary>
      /// The null check skips raising the event when nobody is subscribed, which would otherwise
      /// throw.
      /// </summary>
      private void OnScreenTagChanging( string screenTag ) {
         if( ScreenTagChanging != null ) {
            ScreenTagChanging( screenTag );
         }
      }

      public event ScreenTagChangedHandler ScreenTagChanged;

      /// <summary>
      /// Keeps the same no-duplicate rule as RegisterOnScreenTagChanging, but for the changed
      /// event.
      /// </summary>
      public void RegisterOnScreenTagChanged( ScreenTagChangedHandler handler ) {
         if( ScreenTagChanged == null )
            ScreenTagChanged += handler;
         else {
            UnregisterOnScreenTagChanged( handler );
            ScreenTagChanged += handler;
         }
      }

      public void UnregisterOnScreenTagChanged( ScreenTagChangedHandler handler ) {
         if( ScreenTagChanged != null ) {
            foreach( var del in ScreenTagChanged.GetInvocationList( ) ) {
               if( del.Method == handler.Method && del.Target == handler.Target ) {
                  ScreenTagChanged -= ( ScreenTagChangedHandler )del;
               }
            }
         }
      }

      /// <summary>
      /// Raises the changed event only when at least one handler is attached.
      /// </summary>
      private void OnScreenTagChanged( string screenTag ) {
         if( ScreenTagChanged != null ) {
            ScreenTagChanged( screenTag );
         }
      }

      #region Dispose: Clear out any ScriptObject variables

      /// <summary>
      /// Disposes each control that was found, then clears the static window. Because that field is
      /// shared, this also cuts off the window for any other live instance of this class.
      /// </summary>
      public void Dispose( ) {
         if( TextBox1 != null )
            TextBox1.Dispose( );
         if( Label1 != null )
            Label1.Dispose( );
         if( Button1 != null )
            Button1.Dispose( );
         if( Label3 != null )
            Label3.Dispose( );
         if( GroupBox4 != null )
            GroupBox4.Dispose( );
         if( ComboBox4 != null )
            ComboBox4.Dispose( );
         if( Label12 != null )
            Label12.Dispose( );
         if( Label13 != null )
            Label13.Dispose( );
         if( CmbDB != null )
            CmbDB.Dispose( );
         m_oWindow = null;
      }

      #endregion ////////////////////////////////////////////// Dispose

      #endregion ////////////////////////////////////////////// Auto-Generated software runtime logic code support routines - NEVER EDIT OR REMOVE THIS REGION



      private static bool IsRunningWeb = false;
      #region event handling: OnOpen

      /// <summary>
      /// The OnOpen event for "Document" is called by the viewer after the document is successfully created.
      /// </summary>
      public void OnOpen( ILogicalUnit sender ) {
         // Writes a line to the application output so the opening of this screen can be traced.
         SVApplications.Output("Create Alarm History Open");

         // Grey marks the database picker as inactive while mode index 0 is selected, matching the
         // else branch of ComboBox4_SelectionChanged.
         CmbDB.FontColor = "Gray";
         Label13.FontColor = "Gray";
         ComboBox4.SelectedIndex = 0;

         // Each connection name from SVDBConnection becomes one entry of the database picker, in
         // the order returned.
         foreach( string item in SVDBConnection.GetDBConnections( ) ) {
            CmbDB.InsertItem(item);
         }
      }
      #endregion

      #region event handling: Button1_MouseUp

      /// <summary>
      /// Creates the alarm history named in TextBox1. An empty database string is passed unless
      /// mode index 1 is selected, in which case the picker's selected text is used.
      /// </summary>
      public void Button1_MouseUp( ILogicalUnit sender ) {
         string db = "";
         if( ComboBox4.SelectedIndex == 1 ) {
            db = CmbDB.SelectedText;
         }

         // The result tells whether creation succeeded, and it drives both the log line and the
         // Label3 text.
         bool result = SVAlarms.Create( TextBox1.Text, db );

         // Logs the name before the next line clears the text box, so the output still shows what
         // was submitted.
         SVApplications.Output( "Creating a new Alarm History: " + TextBox1.Text + " " + result.ToString( ) );
         // Cleared whether or not creation succeeded, so a failed name has to be typed again.
         TextBox1.Text = "";

         // Label3 shows "Ok" on success and "*" on failure.
         if( result ) {
            Label3.Text = "Ok";
         } else {
            Label3.Text = "*";
         }
      }
      #endregion

      #region event handling: ComboBox4_SelectionChanged

      /// <summary>
      /// Hands the "Startup" request to RunServiceClientHelper, with no use of the sender.
      /// </summary>
      public void Startup( ILogicalUnit sender ) {
         RunServiceClientHelper.RunServiceClient( "Startup" );
      }

      /// <summary>
      /// Index 1 turns on the database picker and preselects its first entry, so Button1 has a
      /// database text to send. Any other index greys the picker and sets its index to -1 to clear
      /// the selection; Button1 sends an empty database in that case anyway.
      /// </summary>
      public void ComboBox4_SelectionChanged( ILogicalUnit sender ) {
         if( ComboBox4.SelectedIndex == 1 ) {
            Label13.FontColor = "Black";
            CmbDB.FontColor = "Black";
            CmbDB.SelectedIndex = 0;
         } else {
            Label13.FontColor = "Gray";
            CmbDB.FontColor = "Gray";
            CmbDB.SelectedIndex = -1;
         }
      }
      #endregion

   }
}
