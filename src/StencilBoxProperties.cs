/*
 * Holds the settings for drawing stencil text, and defines an exception type for failures while
 * drawing it. The settings class fills every property with a default value when it is constructed.
 * The default text is one of two fixed strings, chosen by a version flag checked at construction
 * time.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Drawing;
using System.Xml.Schema;

namespace Stencil
{
	public class StencilBoxRenderingException : Exception
	{
		public StencilBoxRenderingException():base()
		{
		}
		public StencilBoxRenderingException(string message) : base(message)
		{
		}
		public StencilBoxRenderingException(string message, Exception inner) : base(message, inner)
		{
		}
	}
	
	/// <summary>
	/// Because the class has a public parameterless constructor and public get/set properties,
	/// serializers can create it with the defaults and then overwrite individual settings.
	/// </summary>
	[Serializable()]
	public class StencilBoxProperties
	{
		public static readonly string EVALUATION_TEXT="Eval";
		public static readonly string NON_EVALUATION_TEXT="Stencils!";
		public static readonly string EVALUATION_FONT="Arial";
		
		
		public string FontName {get;set;}
		public System.Drawing.FontStyle Style {get;set;}
		public float SizeInPoints {get;set;}
		public bool OutlineEnable {get;set;}
		public int OutlineThickness {get;set;}
		public bool BlockEnable {get;set;}
		public bool BlockAngleEnable {get;set;}
		public float BlockAngle {get;set;}
		public int BlockLeftShift {get;set;}
		public bool GridEnable {get;set;}
		public float GridSpacing {get;set;}
		public int LetterSpacing {get;set;}
		public bool ShowTitle {get;set;}
		public Color FontColour {get;set;}
		public Color OutlineColour {get;set;}
		public string Text {get;set;}
		
		/// <summary>
		/// The defaults are a 100-point regular font, outline, block and grid all off, outline
		/// thickness 1, grid spacing 1.0 and letter spacing 5.
		/// </summary>
		public StencilBoxProperties():base()
		{
			FontName=EVALUATION_FONT;
			Style=System.Drawing.FontStyle.Regular;
			SizeInPoints=100;
			OutlineEnable=false;
			OutlineThickness=1;
			BlockEnable=false;
			BlockAngle=0;
			BlockLeftShift=0;
			GridEnable=false;
			GridSpacing=1.0f;
			LetterSpacing=5;
			ShowTitle=false;
			FontColour=Color.Black;
			OutlineColour=Color.DarkGray;
			// Text is only a starting value; the property stays settable afterwards.
			if(Verify.Licensee.IsFullVersion)
			{
				Text=NON_EVALUATION_TEXT;
			}
			else
			{			
				Text=EVALUATION_TEXT;
			}
		}		
	}
}
