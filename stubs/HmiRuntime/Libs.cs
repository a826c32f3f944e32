// Stands in for the HMI runtime's function library: output, database connections and alarm
// histories, written from the screen script's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PHIFunctionLibrary.Libs {
   public static class SVApplications {
      /// <summary>The runtime's output window: standard output.</summary>
      public static void Output( string line ) {
         Console.WriteLine( line );
      }
   }

   public static class SVDBConnection {
      /// <summary>The connections configured in DBConnections.txt in the program's folder, in order.</summary>
      public static string[] GetDBConnections( ) {
         string path = Path.Combine( AppContext.BaseDirectory, "DBConnections.txt" );
         if( !File.Exists( path ) )
            return new string[ 0 ];
         return File.ReadAllLines( path ).Select( line => line.Trim( ) ).Where( line => line != "" ).ToArray( );
      }
   }

   public static class SVAlarms {
      // The histories of each place, kept in memory; "" is the default place.
      private static readonly Dictionary<string, HashSet<string>> m_Histories = new Dictionary<string, HashSet<string>>( );

      /// <summary>
      /// Creates the alarm history in the default place when db is "", else in connection db.
      /// False, and nothing created, for a blank name, an unknown connection or a name the place holds.
      /// </summary>
      public static bool Create( string name, string db ) {
         if( string.IsNullOrWhiteSpace( name ) || ( db != "" && !SVDBConnection.GetDBConnections( ).Contains( db ) ) )
            return false;
         if( !m_Histories.TryGetValue( db, out HashSet<string> place ) )
            m_Histories[ db ] = place = new HashSet<string>( );
         if( !place.Add( name ) )
            return false;
         SVApplications.Output( "Alarm history " + name + " created in " + ( db == "" ? "the default place" : "database connection " + db ) );
         return true;
      }

      public static bool Exists( string name, string db ) {
         return m_Histories.TryGetValue( db, out HashSet<string> place ) && place.Contains( name );
      }
   }
}
