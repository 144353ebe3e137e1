// Stand-in for the inventory web service, written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Web;
using System.Xml.Linq;

namespace InventoryService
{
    /// <summary>The service's methods, answered from the users, tickets, compounds, containers and hit lists of the data file.</summary>
    class Inventory
    {
        private const StringComparison IgnoreCase = StringComparison.OrdinalIgnoreCase;
        private const string LogonDenied = "Invalid username/password.  Logon denied";
        private const string InvalidTicket = "ERROR: Not a valid Ticket";

        private readonly XElement data;

        /// <summary>Answers from the given data.</summary>
        public Inventory(XElement data)
        {
            this.data = data;
        }

        /// <summary>The value of the element's attribute, or an empty string where it has none.</summary>
        private static string AttributeValue(XElement element, string name)
        {
            return (string)element.Attribute(name) ?? "";
        }

        /// <summary>The value of the element's attribute whose name matches in any case, or null where there is none.</summary>
        private static string FindAttribute(XElement element, string name)
        {
            if (element == null)
            {
                return null;
            }
            return element.Attributes()
                .Where(attribute => attribute.Name.LocalName.Equals(name, IgnoreCase))
                .Select(attribute => attribute.Value)
                .FirstOrDefault();
        }

        /// <summary>An empty XML element with the given name and attributes.</summary>
        private static string EmptyElement(string name, IEnumerable<XAttribute> attributes)
        {
            string attributeText = string.Concat(attributes.Select(attribute => " " + attribute.Name.LocalName + "=\"" + SecurityElement.Escape(attribute.Value) + "\""));
            return "<" + name + attributeText + "/>";
        }

        /// <summary>The decoded name and value pairs of a query string such as "NAME=value&amp;CAS=67-64-1".</summary>
        private static string[][] QueryPairs(string query)
        {
            return query.Split('&').Where(pair => pair != "").Select(pair =>
            {
                int equalsAt = pair.IndexOf('=');
                string name = HttpUtility.UrlDecode(equalsAt < 0 ? pair : pair.Substring(0, equalsAt));
                string value = equalsAt < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(equalsAt + 1));
                return new[] { name, value };
            }).ToArray();
        }

        /// <summary>The user with the name, in any case, and the password, or null.</summary>
        private XElement FindUser(string userName, string password)
        {
            return data.Elements("user").FirstOrDefault(user => AttributeValue(user, "name").Equals(userName, IgnoreCase) && AttributeValue(user, "password") == password);
        }

        /// <summary>The user whose single-sign-on ticket has the given id, or null.</summary>
        private XElement FindTicketUser(string ticketId)
        {
            XElement ticket = data.Elements("ticket").FirstOrDefault(candidate => AttributeValue(candidate, "id") == ticketId);
            if (ticket == null)
            {
                return null;
            }
            return data.Elements("user").FirstOrDefault(user => AttributeValue(user, "name") == AttributeValue(ticket, "user"));
        }

        /// <summary>The user's privileges document.</summary>
        private static string Privileges(XElement user)
        {
            int browseAll = AttributeValue(user, "browse") == "1" ? 1 : 0;
            return "<PRIVILEGES><INV_BROWSE_ALL>" + browseAll + "</INV_BROWSE_ALL></PRIVILEGES>";
        }

        /// <summary>The compound held in the container, or null.</summary>
        private XElement FindCompound(XElement container)
        {
            return data.Elements("compound").FirstOrDefault(compound => AttributeValue(compound, "COMPOUND_ID") == AttributeValue(container, "COMPOUND_ID"));
        }

        /// <summary>Answers the named method, reading its parameters by name; throws for an unknown method.</summary>
        public string Call(string method, Func<string, string> parameter)
        {
            XElement user;
            switch (method)
            {
                case "GetPrivileges":
                    user = FindUser(parameter("userName"), parameter("password"));
                    return user == null ? "<ERRORS><ERROR>" + LogonDenied + "</ERROR></ERRORS>" : Privileges(user);
                case "GetPrivilegesSSO":
                    user = FindTicketUser(parameter("clientGUID"));
                    return user == null ? InvalidTicket : Privileges(user);
                case "Search":
                    return Search(FindUser(parameter("userName"), parameter("password")), "ERROR: " + LogonDenied, parameter);
                case "SearchSSO":
                    return Search(FindTicketUser(parameter("clientGUID")), InvalidTicket, parameter);
                case "FetchContainerRemainingQuantity":
                    List<string> barcodes = parameter("barcodeList").Split(',').Select(barcode => barcode.Trim()).Where(barcode => barcode != "").ToList();
                    return FetchRemainingQuantities(barcodes);
                case "TranslateNames2IDs":
                    return TranslateNamesToId(parameter);
            }
            throw new Exception("Unknown method " + method);
        }

        /// <summary>
        /// The id of the first compound whose attributes equal, in any case, all the names and values
        /// of the fieldValues query, or "0"; throws where the user's logon is denied.
        /// </summary>
        private string TranslateNamesToId(Func<string, string> parameter)
        {
            if (FindUser(parameter("UserName"), parameter("Password")) == null)
            {
                throw new Exception(LogonDenied);
            }
            string[][] fieldValues = QueryPairs(parameter("fieldValues"));
            XElement compound = data.Elements("compound").FirstOrDefault(candidate => fieldValues.All(field => string.Equals(FindAttribute(candidate, field[0]), field[1], IgnoreCase)));
            return compound == null ? "0" : "" + (int)compound.Attribute("COMPOUND_ID");
        }

        /// <summary>
        /// Searches as the user, or answers the given text where there is none: the hit list names,
        /// the containers of a hit list, or the containers whose own or compound's attributes contain
        /// every value of the query, at most maxHits of them.
        /// </summary>
        private string Search(XElement user, string logonDenied, Func<string, string> parameter)
        {
            if (user == null)
            {
                return logonDenied;
            }
            if (AttributeValue(user, "browse") != "1")
            {
                return "ERROR: User " + AttributeValue(user, "name") + " may not browse the inventory";
            }
            string[][] query = QueryPairs(parameter("queryString"))
                .Where(pair => !pair[0].Equals("CSUserName", IgnoreCase) && !pair[0].Equals("CSUserID", IgnoreCase))
                .ToArray();
            string searchType = parameter("searchType");
            IEnumerable<XElement> containers = data.Elements("container");
            if (searchType == "GetHitListNames")
            {
                string hitLists = string.Concat(data.Elements("hitlist").Select(hitList => EmptyElement("HITLIST", new[] { hitList.Attribute("ID"), hitList.Attribute("NAME") })));
                return "<HITLISTS>" + hitLists + "</HITLISTS>";
            }
            if (searchType == "ByHitListID" || searchType == "ByHitListName")
            {
                string key = searchType.Substring(2);
                string hitListKey = query.Where(pair => pair[0].Equals(key, IgnoreCase)).Select(pair => pair[1]).FirstOrDefault() ?? "";
                XElement hitList = data.Elements("hitlist").FirstOrDefault(candidate => searchType == "ByHitListID"
                    ? AttributeValue(candidate, "ID") == hitListKey
                    : AttributeValue(candidate, "NAME").Equals(hitListKey, IgnoreCase));
                if (hitList == null)
                {
                    return "ERROR: Unknown hit list " + hitListKey;
                }
                List<string> barcodes = AttributeValue(hitList, "BARCODES").Split(',').Select(barcode => barcode.Trim()).ToList();
                containers = containers.Where(container => barcodes.Contains(AttributeValue(container, "BARCODE")));
            }
            else if (searchType == "")
            {
                containers = containers.Where(container => query.All(pair =>
                    (FindAttribute(container, pair[0]) ?? FindAttribute(FindCompound(container), pair[0]) ?? "").IndexOf(pair[1], IgnoreCase) >= 0));
            }
            else
            {
                return "ERROR: Unknown search type " + searchType;
            }
            int maxHits;
            if (int.TryParse(parameter("maxHits"), out maxHits) && maxHits > 0)
            {
                containers = containers.Take(maxHits);
            }
            return "<CONTAINERS>" + string.Concat(containers.Select(container => EmptyElement("CONTAINER", ContainerAttributes(container)))) + "</CONTAINERS>";
        }

        /// <summary>The container's attributes, followed by those of its compound that it does not have itself.</summary>
        private IEnumerable<XAttribute> ContainerAttributes(XElement container)
        {
            XElement compound = FindCompound(container);
            IEnumerable<XAttribute> compoundAttributes = compound == null
                ? new XAttribute[0]
                : compound.Attributes().Where(attribute => container.Attribute(attribute.Name) == null);
            return container.Attributes().Concat(compoundAttributes);
        }

        /// <summary>
        /// The remaining quantity with its unit of each barcode's container, empty for an unknown one;
        /// a cannot-proceed message where none of them is known.
        /// </summary>
        private string FetchRemainingQuantities(List<string> barcodes)
        {
            List<XElement> containers = barcodes.Select(barcode => data.Elements("container").FirstOrDefault(container => AttributeValue(container, "BARCODE") == barcode)).ToList();
            if (containers.All(container => container == null))
            {
                string message = "None of the containers " + string.Join(",", barcodes) + " is known to the inventory";
                return "<containers><cannotProceedMessage>" + SecurityElement.Escape(message) + "</cannotProceedMessage></containers>";
            }
            IEnumerable<string> quantities = barcodes.Select((barcode, index) =>
            {
                XElement container = containers[index];
                string quantity = container == null ? "" : (AttributeValue(container, "QTY_REMAINING") + " " + AttributeValue(container, "UNIT_OF_MEAS")).Trim();
                return EmptyElement("container", new[] { new XAttribute("barcode", barcode), new XAttribute("remainingQuantityWithUnit", quantity) });
            });
            return "<containers>" + string.Concat(quantities) + "</containers>";
        }
    }
}
