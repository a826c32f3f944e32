// Stands in for the HMI runtime's screen objects, written from the screen script's calls.
using System;
using System.Collections.Generic;
using SmartView.Kernel.Logic;

namespace SmartView.Graphics.Objects.ScriptObjects {
   public interface ITextBox : IDisposable {
      string Text { get; set; }
   }

   public interface ILabel : IDisposable {
      string Text { get; set; }
      string FontColor { get; set; }
   }

   public interface IButton : IDisposable {
   }

   public interface IGroupbox : IDisposable {
   }

   public interface IComboBox : IDisposable {
      int SelectedIndex { get; set; }
      string SelectedText { get; }
      string FontColor { get; set; }
      void InsertItem( string item );
   }

   /// <summary>One object of a screen, under its name in the document.</summary>
   public class ScriptObject : ILogicalUnit, IDisposable {
      public string Name { get; set; }
      public string Text { get; set; } = "";
      public string FontColor { get; set; } = "Black";
      public bool Disposed { get; private set; }

      public void Dispose( ) {
         Disposed = true;
      }

      public override string ToString( ) {
         return Name + ": Text=\"" + Text + "\" FontColor=" + FontColor;
      }
   }

   public class TextBox : ScriptObject, ITextBox {
   }

   public class Label : ScriptObject, ILabel {
   }

   public class Button : ScriptObject, IButton {
   }

   public class Groupbox : ScriptObject, IGroupbox {
   }

   public class ComboBox : ScriptObject, IComboBox {
      public List<string> Items { get; } = new List<string>( );

      /// <summary>-1 is no selection.</summary>
      public int SelectedIndex { get; set; } = -1;

      /// <summary>The item at SelectedIndex, "" when there is none.</summary>
      public string SelectedText {
         get {
            return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[ SelectedIndex ] : "";
         }
      }

      public void InsertItem( string item ) {
         Items.Add( item );
      }

      public override string ToString( ) {
         return base.ToString( ) + " Items=[" + string.Join( ", ", Items ) + "] SelectedIndex=" + SelectedIndex;
      }
   }
}
