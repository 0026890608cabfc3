using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves one object to a file under Application.persistentDataPath. The first line holds the
/// object's type so that Load can rebuild it; its XML follows.
/// </summary>
public class SaveUty
{
	string fname;	//ファイル名

	public void SetPath( string path )
	{
		fname = path;
	}

	string FullPath( )
	{
		return ( Path.Combine( Application.persistentDataPath , fname ) );
	}

	public void Save( object obj )
	{
		using ( StreamWriter sw = new StreamWriter( FullPath( ) ) )
		{
			sw .WriteLine( obj .GetType( ) .AssemblyQualifiedName );
			new XmlSerializer( obj .GetType( ) ) .Serialize( sw , obj );
		}
	}

	//ファイルがなければ false
	public bool Load( ref object obj )
	{
		if ( !File .Exists( FullPath( ) ) )
		{
			return false;
		}
		using ( StreamReader sr = new StreamReader( FullPath( ) ) )
		{
			Type t = Type .GetType( sr .ReadLine( ) );
			obj = new XmlSerializer( t ) .Deserialize( sr );
		}
		return true;
	}
}
