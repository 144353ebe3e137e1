// Stand-in for the inventory web service, written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Web;
using System.Xml.Linq;

namespace InventoryService
{
    class Inventory
    {
        const StringComparison I = StringComparison.OrdinalIgnoreCase;
        const string Bad = "Invalid username/password.  Logon denied", NoTicket = "ERROR: Not a valid Ticket";
        readonly XElement d;

        public Inventory(XElement data) { d = data; }

        static string A(XElement e, string n) { return (string)e.Attribute(n) ?? ""; }

        static string F(XElement e, string k) { return e?.Attributes().Where(a => a.Name.LocalName.Equals(k, I)).Select(a => a.Value).FirstOrDefault(); }

        static string El(string n, IEnumerable<XAttribute> a) { return "<" + n + string.Concat(a.Select(x => " " + x.Name.LocalName + "=\"" + SecurityElement.Escape(x.Value) + "\"")) + "/>"; }

        static string[][] Pairs(string q)
        {
            return q.Split('&').Where(s => s != "").Select(s =>
            {
                int i = s.IndexOf('=');
                return new[] { HttpUtility.UrlDecode(i < 0 ? s : s.Substring(0, i)), i < 0 ? "" : HttpUtility.UrlDecode(s.Substring(i + 1)) };
            }).ToArray();
        }

        XElement User(string n, string p) { return d.Elements("user").FirstOrDefault(u => A(u, "name").Equals(n, I) && A(u, "password") == p); }

        XElement Ticket(string g)
        {
            var t = d.Elements("ticket").FirstOrDefault(x => A(x, "id") == g);
            return t == null ? null : d.Elements("user").FirstOrDefault(u => A(u, "name") == A(t, "user"));
        }

        static string Priv(XElement u) { return "<PRIVILEGES><INV_BROWSE_ALL>" + (A(u, "browse") == "1" ? 1 : 0) + "</INV_BROWSE_ALL></PRIVILEGES>"; }

        XElement Compound(XElement c) { return d.Elements("compound").FirstOrDefault(x => A(x, "COMPOUND_ID") == A(c, "COMPOUND_ID")); }

        public string Call(string m, Func<string, string> p)
        {
            XElement u;
            switch (m)
            {
                case "GetPrivileges": u = User(p("userName"), p("password")); return u == null ? "<ERRORS><ERROR>" + Bad + "</ERROR></ERRORS>" : Priv(u);
                case "GetPrivilegesSSO": u = Ticket(p("clientGUID")); return u == null ? NoTicket : Priv(u);
                case "Search": return Search(User(p("userName"), p("password")), "ERROR: " + Bad, p);
                case "SearchSSO": return Search(Ticket(p("clientGUID")), NoTicket, p);
                case "FetchContainerRemainingQuantity": return Fetch(p("barcodeList").Split(',').Select(s => s.Trim()).Where(s => s != "").ToList());
                case "TranslateNames2IDs":
                    if (User(p("UserName"), p("Password")) == null) throw new Exception(Bad);
                    var q = Pairs(p("fieldValues"));
                    var c = d.Elements("compound").FirstOrDefault(x => q.All(v => string.Equals(F(x, v[0]), v[1], I)));
                    return c == null ? "0" : "" + (int)c.Attribute("COMPOUND_ID");
            }
            throw new Exception("Unknown method " + m);
        }

        string Search(XElement u, string bad, Func<string, string> p)
        {
            if (u == null) return bad;
            if (A(u, "browse") != "1") return "ERROR: User " + A(u, "name") + " may not browse the inventory";
            var q = Pairs(p("queryString")).Where(x => !x[0].Equals("CSUserName", I) && !x[0].Equals("CSUserID", I)).ToArray();
            var t = p("searchType");
            var cs = d.Elements("container");
            if (t == "GetHitListNames")
                return "<HITLISTS>" + string.Concat(d.Elements("hitlist").Select(h => El("HITLIST", new[] { h.Attribute("ID"), h.Attribute("NAME") }))) + "</HITLISTS>";
            if (t == "ByHitListID" || t == "ByHitListName")
            {
                var v = q.Where(x => x[0].Equals(t.Substring(2), I)).Select(x => x[1]).FirstOrDefault() ?? "";
                var h = d.Elements("hitlist").FirstOrDefault(x => t == "ByHitListID" ? A(x, "ID") == v : A(x, "NAME").Equals(v, I));
                if (h == null) return "ERROR: Unknown hit list " + v;
                var b = A(h, "BARCODES").Split(',').Select(s => s.Trim()).ToList();
                cs = cs.Where(c => b.Contains(A(c, "BARCODE")));
            }
            else if (t == "") cs = cs.Where(c => q.All(x => (F(c, x[0]) ?? F(Compound(c), x[0]) ?? "").IndexOf(x[1], I) >= 0));
            else return "ERROR: Unknown search type " + t;
            int max;
            if (int.TryParse(p("maxHits"), out max) && max > 0) cs = cs.Take(max);
            return "<CONTAINERS>" + string.Concat(cs.Select(c => El("CONTAINER", c.Attributes().Concat(Compound(c)?.Attributes().Where(a => c.Attribute(a.Name) == null) ?? new XAttribute[0])))) + "</CONTAINERS>";
        }

        string Fetch(List<string> b)
        {
            var cs = b.Select(x => d.Elements("container").FirstOrDefault(c => A(c, "BARCODE") == x)).ToList();
            if (cs.All(c => c == null))
                return "<containers><cannotProceedMessage>" + SecurityElement.Escape("None of the containers " + string.Join(",", b) + " is known to the inventory") + "</cannotProceedMessage></containers>";
            return "<containers>" + string.Concat(b.Select((x, i) => El("container", new[] { new XAttribute("barcode", x), new XAttribute("remainingQuantityWithUnit", cs[i] == null ? "" : (A(cs[i], "QTY_REMAINING") + " " + A(cs[i], "UNIT_OF_MEAS")).Trim()) }))) + "</containers>";
        }
    }
}
