/*
 * Keeps a per-culture list of privacy-policy links and persists it together with a version string.
 * WebLink pairs a culture name with a link, and WebLinkData wraps a list of them with the
 * executing assembly's version. WebLinkList can load that data back through HandleDSGVO, adopting
 * the stored list and returning the stored version. It can also build the fixed list and write it
 * out, stamped with the running version.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
 using System.Xml.Serialization;

 namespace SellaVia.SoftReg.Auto.Class
{
     /// <summary>
     /// Makes the debugger show the link text instead of the type name.
     /// </summary>
     [DebuggerDisplay("{Weblink}")]
     public class WebLink
     {
         private string _cultureName;
         private string _WebLink;
         /// <summary>
         /// Serialized as XML elements named CultureName and WebLink.
         /// </summary>
         [XmlElement("CultureName")]
         public string CultureName
         {
             get => _cultureName;
             set => _cultureName = value;
         }
         [XmlElement("WebLink")]
         public string Weblink
         {
             get => _WebLink;
             set => _WebLink = value;
         }
     }

     [Serializable]
     public class WebLinkData
     {
         /// <summary>
         /// Defaults to the running assembly's version, so a new instance carries the current
         /// build's version unless the setter replaces it.
         /// </summary>
         private string _Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
         [NonSerialized]
         private List<WebLink> _ListWebLinks = new List<WebLink>();

         public string Version
         {
             get => _Version;
             set => _Version = value;
         }

         public List<WebLink> ListWebLinks
         {
             get => _ListWebLinks;
             set => _ListWebLinks = value;
         }

     }

     [Serializable]
     public class WebLinkList
     {
         private string _Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
         [NonSerialized]
         private List<WebLink> _ListWebLinks = new List<WebLink>();

         public WebLinkList()
         {
         }

         public string ReadFromFile()
         {
             // Replaces the in-memory list with the stored one. The returned version is the one
             // saved with the data, which can differ from the running assembly's version.
             var webLinkData = HandleDSGVO.Read_WebLink_Data();
             _ListWebLinks = webLinkData.ListWebLinks;
             return webLinkData.Version;
         }

         public void Build()
         {
             WroteWebLinkListToFile();
         }

         private void WroteWebLinkListToFile()
         {
             // The list is built on a separate instance and then adopted, so this instance's list
             // reference changes to that fresh list.
             var tempLinks = new WebLinkList();
             tempLinks.BuildLinkList();
             _ListWebLinks = tempLinks.ListWebLinks;

             // Version is not set here, so the written data carries the running assembly's version
             // from the field initializer.
             var webLinkData = new WebLinkData {ListWebLinks = _ListWebLinks};
             HandleDSGVO.Write_WebLink_Data(webLinkData);
         }

         public List<WebLink> ListWebLinks => _ListWebLinks;

         /// <summary>
         /// Clears the list first so repeated calls do not duplicate entries. tempListProducts is
         /// the same list object, so each Add fills _ListWebLinks directly. The result holds 15
         /// entries: twelve keyed by language-region names and three (es, ru, zh) keyed by language
         /// alone.
         /// </summary>
         public void BuildLinkList()
         {
             _ListWebLinks.Clear();
             var tempListProducts = _ListWebLinks;

             tempListProducts.Add(new WebLink{CultureName= "de-DE" ,Weblink= "http://www.company.example/de/5176/unternehmen/datenschutzrichtlinie/"});
             tempListProducts.Add(new WebLink{CultureName= "de-AT" ,Weblink= "http://www.company.example/at/5176/unternehmen/datenschutzrichtlinie/"});
             tempListProducts.Add(new WebLink{CultureName= "de-CH" ,Weblink= "http://www.company.example/ch/5176/unternehmen/datenschutzrichtlinie/"});
             tempListProducts.Add(new WebLink{CultureName= "en-GB" ,Weblink= "http://www.company.example/uk/5176/company/privacy-policy/"});
             tempListProducts.Add(new WebLink{CultureName= "en-US" ,Weblink= "http://www.company.example/us/5187/company/privacy-policy/"});
             tempListProducts.Add(new WebLink{CultureName= "nb-NO" ,Weblink= "http://www.company.example/no/5177/selskapet/personvernregler/"});
             tempListProducts.Add(new WebLink{CultureName= "it-IT" ,Weblink= "http://www.company.example/it/5176/azienda/informativa-sulla-privacy/"});
             tempListProducts.Add(new WebLink{CultureName= "cs-CZ" ,Weblink= "http://www.company.example/cz/5185/o-nas/kodex-ochrany-osobnich-udaju/"});
             tempListProducts.Add(new WebLink{CultureName= "pl-PL" ,Weblink= "http://www.company.example/pl/5185/o-firmie/polityka-prywatnosci/"});
             tempListProducts.Add(new WebLink{CultureName= "nl-NL" ,Weblink= "http://www.company.example/nl/5176/onderneming/privacybeleid/"});
             tempListProducts.Add(new WebLink{CultureName= "nl-BE" ,Weblink= "http://www.company.example/be-nl/5176/onderneming/privacybeleid/"});
             tempListProducts.Add(new WebLink{CultureName= "fr-FR" ,Weblink= "http://www.company.example/fr/5176/le-groupe/politique-de-confidentialite/"});
             tempListProducts.Add(new WebLink{CultureName= "es"    ,Weblink= "http://www.company.example/es/5184/empresa/privacy-policy/"});
             tempListProducts.Add(new WebLink{CultureName= "ru"    ,Weblink= "http://www.company.example/ru/5186/privacy-policy/"});
             tempListProducts.Add(new WebLink{CultureName= "zh"    ,Weblink= "http://www.company.example/cn/5178/" });


         }
    }
 }
