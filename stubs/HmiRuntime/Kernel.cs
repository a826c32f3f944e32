// Stands in for the HMI runtime (the viewer): its logic, tag and service-client types, written from
// the screen script's calls.
using System.Collections.Generic;
using PHIFunctionLibrary.Libs;

namespace SmartView.Kernel.Logic {
   using Graphics;

   /// <summary>The sender handed to every handler: the window or a screen object.</summary>
   public interface ILogicalUnit {
   }

   /// <summary>A screen's script: the viewer hands it its document through Document.</summary>
   public interface IDocumentLogic {
      IGDocumentWrapper Document { set; }
   }
}

namespace SmartView.Kernel.Tag {
   public delegate void ScreenTagChangingHandler( string screenTag );

   public delegate void ScreenTagChangedHandler( string screenTag );

   public class ScriptTagWrapper {
      public string _Name;
   }

   public static class ScreenTagItem {
      /// <summary>The runtime's id for a tag id: here the id as it stands.</summary>
      public static object NormalizeRuntimeCall( string tagId ) {
         return tagId;
      }
   }
}

namespace SmartView.Kernel.AppClient {
   public static class RunServiceClientHelper {
      public static readonly List<string> Running = new List<string>( );

      /// <summary>Records the client among the running ones; the real runtime starts it.</summary>
      public static void RunServiceClient( string name ) {
         Running.Add( name );
         SVApplications.Output( "Service client started: " + name );
      }
   }
}
