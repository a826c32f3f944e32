/*
 * Tests the alarm-history creation screen by driving its script the way the viewer does. xUnit
 * builds a new ScreenTests for each test, so each one gets a document freshly loaded from the
 * screen's XML and a script opened on its window. Standard output is captured so the script's
 * output lines can be checked. Selecting a place sets ComboBox4's index and then calls its
 * selection handler; creating fills TextBox1 and then calls Button1's mouse-up handler. Results
 * are read back from the screen objects, the captured output and SVAlarms' histories, which are
 * static and so last for the whole run.
 */
using System;
using System.IO;
using PHIFunctionLibrary.Libs;
using SmartView.CustomLogic;
using SmartView.Graphics;
using SmartView.Graphics.Objects.ScriptObjects;
using SmartView.Kernel.AppClient;
using Xunit;

// The stand-in's state and the script's window are static.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class ScreenTests {
   /// <summary>
   /// Receives everything written to Console once the constructor redirects it, including
   /// SVApplications.Output lines.
   /// </summary>
   private readonly StringWriter m_Output = new StringWriter( );
   private readonly GDocumentWrapper m_Document = new GDocumentWrapper( Path.Combine( AppContext.BaseDirectory, "ScrCreateAlarmHistoryTpl02.xml" ) );
   private readonly ScrCreateAlarmHistoryTpl02 m_Script = new ScrCreateAlarmHistoryTpl02( );

   // Opens the screen as the viewer does.
   public ScreenTests( ) {
      // Must come before OnOpen, or the open message checked in the first test would go to the
      // real console.
      Console.SetOut( m_Output );
      m_Script.Document = m_Document;
      m_Script.OnOpen( m_Document.getWindow( ) );
   }

   /// <summary>
   /// An unknown name gives null, and an object of another kind throws InvalidCastException.
   /// </summary>
   private T Get<T>( string name ) => ( T )m_Document.getScriptGraphicObjectByName( name );

   /// <summary>
   /// The index is set before the handler runs, as the viewer's select command does, so the handler
   /// sees the new choice.
   /// </summary>
   private void Select( int index ) {
      Get<ComboBox>( "ComboBox4" ).SelectedIndex = index;
      m_Script.ComboBox4_SelectionChanged( Get<ComboBox>( "ComboBox4" ) );
   }

   private void Create( string name ) {
      Get<TextBox>( "TextBox1" ).Text = name;
      m_Script.Button1_MouseUp( Get<Button>( "Button1" ) );
   }

   [Fact]
   public void OpeningListsTheConnectionsGrayedWithTheDefaultPlaceChosen( ) {
      // GetDBConnections trims and drops blank lines, so this equality holds only while
      // DBConnections.txt has no blank or padded lines.
      Assert.Equal( File.ReadAllLines( Path.Combine( AppContext.BaseDirectory, "DBConnections.txt" ) ), Get<ComboBox>( "CmbDB" ).Items );
      Assert.Equal( "Gray", Get<ComboBox>( "CmbDB" ).FontColor );
      Assert.Equal( "Gray", Get<Label>( "Label13" ).FontColor );
      Assert.Equal( 0, Get<ComboBox>( "ComboBox4" ).SelectedIndex );
      Assert.Contains( "Create Alarm History Open", m_Output.ToString( ) );
   }

   [Fact]
   public void ChoosingThePlaceEnablesAndDisablesTheDatabasePicker( ) {
      Select( 1 );
      // Index 1 is the database place: both pickers turn black and CmbDB starts at its first
      // connection; going back to 0 grays them and clears the choice to -1.
      Assert.Equal( ("Black", "Black", 0), (Get<Label>( "Label13" ).FontColor, Get<ComboBox>( "CmbDB" ).FontColor, Get<ComboBox>( "CmbDB" ).SelectedIndex) );
      Select( 0 );
      Assert.Equal( ("Gray", "Gray", -1), (Get<Label>( "Label13" ).FontColor, Get<ComboBox>( "CmbDB" ).FontColor, Get<ComboBox>( "CmbDB" ).SelectedIndex) );
   }

   [Theory]
   [InlineData( 0, "" )]
   [InlineData( 1, "PlantDB" )]
   public void CreatingMakesTheHistoryInTheChosenPlaceAlone( int place, string db ) {
      // Each case uses its own name because SVAlarms keeps histories for the whole run, and a
      // repeated name would be refused.
      string name = "Press" + place;
      Select( place );
      Create( name );
      Assert.Equal( "Ok", Get<Label>( "Label3" ).Text );
      Assert.Equal( "", Get<TextBox>( "TextBox1" ).Text );
      Assert.Contains( "Creating a new Alarm History: " + name + " True", m_Output.ToString( ) );
      // For place 1 this holds only if PlantDB is listed in DBConnections.txt, since
      // SVAlarms.Create refuses an unknown connection.
      Assert.True( SVAlarms.Exists( name, db ) );
      Assert.False( SVAlarms.Exists( name, db == "" ? "PlantDB" : "" ) );
   }

   [Fact]
   public void CreatingWithAnEmptyNameFails( ) {
      Create( "" );
      Assert.Equal( "*", Get<Label>( "Label3" ).Text );
      // The empty name leaves two spaces before False.
      Assert.Contains( "Creating a new Alarm History:  False", m_Output.ToString( ) );
      // The text box is cleared even when creation fails.
      Assert.Equal( "", Get<TextBox>( "TextBox1" ).Text );
      Assert.False( SVAlarms.Exists( "", "" ) );
   }

   [Fact]
   public void CreatingANameThePlaceHoldsFails( ) {
      Select( 1 );
      Create( "Twice" );
      // The second call targets the same connection, where the name is already held, so
      // SVAlarms.Create returns false.
      Create( "Twice" );
      Assert.Equal( "*", Get<Label>( "Label3" ).Text );
   }

   [Fact]
   public void StartupStartsTheStartupServiceClient( ) {
      m_Script.Startup( m_Document.getWindow( ) );
      // Running is static and never cleared here, so the check is Contains rather than equality.
      Assert.Contains( "Startup", RunServiceClientHelper.Running );
   }

   [Fact]
   public void ScreenTagsHaveNoValueAndAHandlerRegisteredTwiceIsCalledOnce( ) {
      Assert.Null( m_Script.getScreenTagValue( "#Tag.Field" ) );
      int calls = 0;
      SmartView.Kernel.Tag.ScreenTagChangedHandler handler = tag => calls++;
      m_Script.RegisterOnScreenTagChanged( handler );
      m_Script.RegisterOnScreenTagChanged( handler );
      // The raiser is a non-public instance method, reached by reflection; if it is renamed,
      // GetMethod returns null and Invoke throws.
      var raise = typeof( ScrCreateAlarmHistoryTpl02 ).GetMethod( "OnScreenTagChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
      raise.Invoke( m_Script, new object[] { "Tag" } );
      // Two registrations of one handler still give one call per change.
      Assert.Equal( 1, calls );
      m_Script.UnregisterOnScreenTagChanged( handler );
      raise.Invoke( m_Script, new object[] { "Tag" } );
      Assert.Equal( 1, calls );
   }

   [Fact]
   public void ClosingDisposesEveryObject( ) {
      m_Script.Dispose( );
      Assert.All( m_Document.Objects, obj => Assert.True( obj.Disposed ) );
   }
}
