// Does the viewer's part: opens the screen, then raises the operator's actions read from standard
// input, one a line, and closes the screen when the input ends.
using System;
using System.IO;
using SmartView.CustomLogic;
using SmartView.Graphics;
using SmartView.Graphics.Objects.ScriptObjects;
using SmartView.Kernel.Logic;

var document = new GDocumentWrapper( Path.Combine( AppContext.BaseDirectory, "ScrCreateAlarmHistoryTpl02.xml" ) );
IGWindow window = document.getWindow( );
var script = new ScrCreateAlarmHistoryTpl02 { Document = document };
script.OnOpen( window );

string line;
while( ( line = Console.ReadLine( ) ) != null ) {
   string[] words = line.Split( ' ', 3 );
   var target = words.Length > 1 ? document.getScriptGraphicObjectByName( words[ 1 ] ) as ScriptObject : null;
   switch( words[ 0 ] ) {
      case "show":
         document.Objects.ForEach( obj => Console.WriteLine( obj ) );
         break;
      case "type" when target is TextBox:
         target.Text = words.Length > 2 ? words[ 2 ] : "";
         break;
      case "select" when target is ComboBox combo && words.Length > 2 && int.TryParse( words[ 2 ], out int index ):
         combo.SelectedIndex = index;
         Raise( target.Name + "_SelectionChanged", target );
         break;
      case "click" when target is Button:
         Raise( target.Name + "_MouseUp", target );
         break;
      case "call" when words.Length > 1 && Handler( words[ 1 ] ) != null:
         Raise( words[ 1 ], window );
         break;
      default:
         Console.WriteLine( "No such command or screen object: " + line );
         break;
   }
}
script.Dispose( );

// A handler is a public method of the script that takes the sender; an event without one does nothing.
static System.Reflection.MethodInfo Handler( string name ) =>
   typeof( ScrCreateAlarmHistoryTpl02 ).GetMethod( name, new[] { typeof( ILogicalUnit ) } );

void Raise( string name, ILogicalUnit sender ) => Handler( name )?.Invoke( script, new object[] { sender } );
