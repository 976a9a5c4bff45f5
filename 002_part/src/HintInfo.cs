/*
 * Maps one hint entry to XML attributes for text, level and picture group and name, for use with
 * XmlSerializer.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("items")]
[Serializable()]
public class HintInfo
{
    [XmlAttribute("text")]
    public string Text { get; set; }
    [XmlAttribute("level")]
    public int Level { get; set; }    
    [XmlAttribute("picture_group")]
    public string PictureGroup { get; set; }  
    [XmlAttribute("picture_name")]
    public string PictureName { get; set; }
}
