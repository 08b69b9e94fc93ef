using System;
using System.Numerics;


namespace FenvaTra
{
    /// <summary>
    /// Wraps an XML string held in xml_str. The element name and inner text are recomputed through
    /// ML helpers on each access. The static char2_mo_mi_mn tags a token as "mn", "mo" or "mi" and
    /// supplies its inner text, matching it against ML's entity pairs and then against the entity
    /// texts in theEntities.
    /// </summary>
    public class MyXml
    {
        public string xmlElement { get { return ML.getLocalName( this.xml_str) ; } }
        public string xmlInnerText { get { return ML.getInnerText( this.xml_str) ; } }
        public string xml_str;


        public static void char2_mo_mi_mn(string str, out string inner, out string element, out bool rightArrow)
        {
            rightArrow = false;
            inner = str;
            element = "mi";

            // Strings that sort between "0" and "9" are tagged "mn", and a later entity match
            // keeps that tag.
            if (str.CompareTo("0") >= 0 && str.CompareTo("9")<=0)  //not really - "→" !
            {
                element = "mn";
            }
            else if (str.Equals(" "))
            {
                // A single space returns at once as "mo", with the Space entity as its inner text.
                element = "mo";

                inner = Entity.Space.getEntity();
                return;
            }

            ML.EntityPair ep2 = ML.getEntityPair(str);
            if (ep2 == null)
            {  //look for entity names
                // When getEntityPair finds nothing, the search falls back to an entry whose entity
                // text equals str itself.
                ep2 = ML.theEntities.Find(x => x.getEntity().Equals(str));
            }
            if (!(ep2 == null))
            {
                // An entity match turns "mi" into "mo" but leaves "mn" unchanged.
                if (element != "mn")
                {
                    element = "mo";
                }
                inner = ep2.getEntity();

                return;
            }
        }

        public MyXml(string text, string element) 
        {
            xml_str = ML.CreateXml(text, element);
        }
        public MyXml(string text)
        {
            // string.Copy gives this instance its own string object.
            xml_str = string.Copy(text);
        }

        public override string ToString()
        {
            return DebugStuff.Global.sprintf("{0}", xml_str);
        }

    }


}
