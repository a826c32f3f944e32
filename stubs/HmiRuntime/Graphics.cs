// Stands in for the HMI runtime's window and screen document, written from the screen script's calls.
using System.Collections.Generic;
using System.Xml.Linq;
using PHIFunctionLibrary.Libs;
using SmartView.Graphics.Objects.ScriptObjects;
using SmartView.Kernel.Logic;

namespace SmartView.Graphics {
   public interface IGWindow : ILogicalUnit {
      double Width { get; set; }
      double Height { get; set; }
      double Left { get; set; }
      double Top { get; set; }
      string Title { get; set; }
      void Maximize( );
      void Minimize( );
      void Restore( );
      void Close( );
      void Print( string title );
   }

   public interface IGDocumentWrapper {
      IGWindow getWindow( );
      object getScriptGraphicObjectByName( string name );
   }

   public class GWindow : IGWindow {
      public double Width { get; set; }
      public double Height { get; set; }
      public double Left { get; set; }
      public double Top { get; set; }
      public string Title { get; set; }
      public string State { get; private set; } = "Normal";

      public void Maximize( ) {
         State = "Maximized";
      }

      public void Minimize( ) {
         State = "Minimized";
      }

      public void Restore( ) {
         State = "Normal";
      }

      public void Close( ) {
         State = "Closed";
      }

      public void Print( string title ) {
         SVApplications.Output( "Printing " + Title + ": " + title );
      }
   }

   /// <summary>
   /// A screen's document loaded from its XML file: the root element is the window, and each child
   /// element one object of its kind (TextBox, Label, Button, GroupBox, ComboBox with Item children).
   /// </summary>
   public class GDocumentWrapper : IGDocumentWrapper {
      private readonly GWindow m_Window;

      public List<ScriptObject> Objects { get; } = new List<ScriptObject>( );

      public GDocumentWrapper( string path ) {
         XElement screen = XDocument.Load( path ).Root;
         m_Window = new GWindow { Title = ( string )screen.Attribute( "Title" ), Width = ( double )screen.Attribute( "Width" ), Height = ( double )screen.Attribute( "Height" ) };
         foreach( XElement element in screen.Elements( ) ) {
            ScriptObject obj = element.Name.LocalName switch {
               "TextBox" => new TextBox( ),
               "Label" => new Label( ),
               "Button" => new Button( ),
               "GroupBox" => new Groupbox( ),
               "ComboBox" => new ComboBox( ),
               _ => throw new System.IO.InvalidDataException( "Unknown screen object kind: " + element.Name.LocalName ),
            };
            obj.Name = ( string )element.Attribute( "Name" );
            obj.Text = ( string )element.Attribute( "Text" ) ?? "";
            foreach( XElement item in element.Elements( "Item" ) )
               ( ( ComboBox )obj ).InsertItem( item.Value );
            Objects.Add( obj );
         }
      }

      public IGWindow getWindow( ) {
         return m_Window;
      }

      public object getScriptGraphicObjectByName( string name ) {
         return Objects.Find( obj => obj.Name == name );
      }
   }
}
