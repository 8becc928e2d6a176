// Stands in for the VelveFen web service (see VelveFenWebService.cs): the administration calls on organizations, groups,
// users, products, domains, keys, keywords and passwords, kept in the one in-process server's state.
using System;
using System.Collections.Generic;
using System.Linq;
using VelveFen.Structures;

namespace VelveFen.Cipher.Core.WebService
{
	public partial class VelveFenWebService
	{
		#region Rights and passwords

		/// <summary>1 (admin) to what the session's organization owns, 2 (read/write) to what the organizations it acts for
		/// own, 3 (read-only) to the rest, 0 to what does not exist.</summary>
		static int Rights(Session s, bool exists, int ownerOrg)
		{
			int own = s.Data.onbehalfID;
			return !exists ? 0 : ownerOrg == own ? 1 : Orgs.Exists(o => o.Id == ownerOrg && o.Owner == own) ? 2 : 3;
		}

		static int DomainRights(Session s, int domainID)
		{
			Named d = Domains.Find(x => x.Id == domainID);
			return Rights(s, d != null, d == null ? 0 : d.Owner);
		}

		public int rights_to_org(int session, int orgID) => Call(session, s => Rights(s, Orgs.Exists(o => o.Id == orgID), orgID));
		public int rights_to_domain(int session, int domainID) => Call(session, s => DomainRights(s, domainID));

		/// <summary>A product counts as owned by the organizations that have domains for it.</summary>
		public int rights_to_product(int session, int productID)
		{
			return Call(session, s => Rights(s, Rows("product").Exists(r => r[0] == productID.ToString()),
				Assocs.Exists(a => a.Product == productID && a.Org == s.Data.onbehalfID) ? s.Data.onbehalfID : 0));
		}

		/// <summary>Changes a user's password hash: the old one must match the one stored, if any (unless reset).</summary>
		public bool isNullValue(string login, string oldPassword, string newPassword, bool reset)
		{
			lock (L)
			{
				User u = Users.Find(x => x.Login == login);
				if (u == null || string.IsNullOrEmpty(newPassword) || (!reset && u.Password != null && u.Password != oldPassword))
					return false;
				u.Password = newPassword;
				return true;
			}
		}

		#endregion

		#region Organizations

		public void add_org(int session, string name, string location, string type, string productPrefix, string contentPrefix, string mtURL)
		{
			Do(session, s => Orgs.Add(new Org { Id = ++LastId, Owner = s.Data.onbehalfID, Name = name, Location = location, Type = type,
				ProductPrefix = productPrefix, ContentPrefix = contentPrefix, MtUrl = mtURL }));
		}

		public void update_org(int session, int orgID, string name, string location, string productPrefix, string contentPrefix, string mtURL)
		{
			Do(session, s =>
			{
				Org o = Orgs.Find(x => x.Id == orgID);
				if (o == null)
					return;
				o.Name = name;
				o.Location = location;
				o.ProductPrefix = productPrefix;
				o.ContentPrefix = contentPrefix;
				o.MtUrl = mtURL;
			});
		}

		public void set_active_state_org(int session, int orgID, bool active) => Do(session, s => Orgs.FindAll(o => o.Id == orgID).ForEach(o => o.State = YN(active)));

		#endregion

		#region Groups and users

		public OrgGroupList get_org_groups(int session, int orgID)
		{
			return Call(session, s =>
			{
				OrgGroupList l = new OrgGroupList(session, 0);
				foreach (Named g in Groups.FindAll(x => x.Owner == orgID))
				{
					l.ids.Add(g.Id);
					l.names.Add(g.Name);
					l.states.Add(g.State);
				}
				return l;
			});
		}

		public void add_org_group(int session, int orgID, string groupName) => Do(session, s => Groups.Add(new Named { Id = ++LastId, Owner = orgID, Name = groupName }));
		public void update_org_group(int session, int orgGroupID, string groupName) => Do(session, s => Groups.FindAll(g => g.Id == orgGroupID).ForEach(g => g.Name = groupName));
		public void set_active_state_org_group_by_id(int session, int orgGroupID, bool active) => Do(session, s => Groups.FindAll(g => g.Id == orgGroupID).ForEach(g => g.State = YN(active)));

		/// <summary>The id of the organization's group; -1 when the group is not the organization's.</summary>
		public int get_org_group_id(int session, int orgID, int groupID) => Call(session, s => Groups.Find(g => g.Id == groupID && g.Owner == orgID)?.Id ?? -1);

		public UserGroupList get_org_group_users(int session, int orgGroupID)
		{
			return Call(session, s =>
			{
				UserGroupList l = new UserGroupList(session, 0);
				foreach (User u in Users.FindAll(x => x.Groups.Contains(orgGroupID)))
				{
					l.ids.Add(u.Id);
					l.group_ids.Add(orgGroupID);
					l.states.Add(u.State);
				}
				return l;
			});
		}

		static User AddUser(string login, string email, int orgID, int[] groups)
		{
			User u = new User { Id = ++LastId, Login = login, Email = email, Org = orgID, Groups = groups ?? new int[0] };
			Users.Add(u);
			return u;
		}

		/// <summary>Gives a user access to the domains of the user's organization.</summary>
		static void Grant(User u)
		{
			foreach (Named d in Domains.FindAll(x => x.Owner == u.Org))
				if (!Accesses.Exists(a => a.Domain == d.Id && a.User == u.Id))
					Accesses.Add(new Access { Id = ++LastId, Domain = d.Id, User = u.Id });
		}

		/// <summary>Adds the login to the organization and its groups (a known login is moved there).</summary>
		public void invite_user(int session, string login, string email, int orgID, int[] groups)
		{
			Do(session, s =>
			{
				User u = Users.Find(x => x.Login == login);
				if (u == null)
					u = AddUser(login, email, orgID, groups);
				else
				{
					u.Email = email;
					u.Org = orgID;
					u.Groups = groups ?? new int[0];
				}
				Grant(u);
			});
		}

		public OrgUserList get_org_users(int session, int orgID)
		{
			return Call(session, s =>
			{
				OrgUserList l = new OrgUserList(session, 0);
				foreach (User u in Users.FindAll(x => x.Org == orgID))
				{
					l.ids.Add(u.Id);
					l.user_ids.Add(u.Id);
					l.states.Add(u.State);
					l.names.Add(u.Login);
				}
				return l;
			});
		}

		/// <summary>The users with access to a domain; ids are the access rows'.</summary>
		public OrgUserList get_org_domain_users(int session, int domainID)
		{
			return Call(session, s =>
			{
				OrgUserList l = new OrgUserList(session, 0);
				foreach (Access a in Accesses.FindAll(x => x.Domain == domainID))
				{
					l.ids.Add(a.Id);
					l.user_ids.Add(a.User);
					l.states.Add(a.State);
					l.names.Add(Users.Find(u => u.Id == a.User).Login);
				}
				return l;
			});
		}

		public void delete_org_domain_access(int session, int accessID) => Do(session, s => Accesses.FindAll(a => a.Id == accessID).ForEach(a => a.State = "N"));

		#endregion

		#region Products and domains

		public DomainList get_org_domains(int session)
		{
			return Call(session, s =>
			{
				DomainList l = new DomainList(session, 0);
				foreach (Named d in Domains.FindAll(x => x.Owner == s.Data.onbehalfID))
				{
					l.ids.Add(d.Id);
					l.names.Add(d.Name);
					l.states.Add(d.State);
				}
				return l;
			});
		}

		/// <summary>Gives the product the domain in the session's organization (again, if it was deactivated).</summary>
		public void assoc_prod_domain(int session, int productID, int domainID)
		{
			Do(session, s =>
			{
				Assoc a = Assocs.Find(x => x.Org == s.Data.onbehalfID && x.Product == productID && x.Domain == domainID);
				if (a == null)
					Assocs.Add(new Assoc { Id = ++LastId, Org = s.Data.onbehalfID, Product = productID, Domain = domainID });
				else
					a.Active = "Y";
			});
		}

		public void set_active_state_org_product_domain(int session, int orgID, int productID, int domainID, bool active)
		{
			Do(session, s => Assocs.FindAll(a => a.Org == orgID && a.Product == productID && a.Domain == domainID).ForEach(a => a.Active = YN(active)));
		}

		/// <summary>Adds a product to the ones every session lists.</summary>
		public void add_product(int session, string name, string version, string platform) => Do(session, s => Data["product"].Add(new[] { (++LastId).ToString(), name, version, platform }));

		public void update_domain(int session, int domainID, string name, string description) => Do(session, s => Domains.FindAll(d => d.Id == domainID).ForEach(d => d.Name = name));

		#endregion

		#region Keys

		/// <summary>The stored keys: right 1 admin, 2 read/write, 3 read-only; none until set.</summary>
		static RightsList KeyList(string owner)
		{
			RightsList l = new RightsList(3);
			if (Keys.TryGetValue(owner, out string[] keys))
				for (int i = 0; i < keys.Length; i++)
				{
					l.right.Add(i + 1);
					l.keycode.Add(keys[i]);
				}
			return l;
		}

		public RightsList get_product_keys(int session, int productID) => Call(session, s => KeyList("product" + productID));
		public RightsList get_org_keys(int session, int orgID) => Call(session, s => KeyList("org" + orgID));
		public RightsList get_domain_keys(int session, int domainID) => Call(session, s => KeyList("domain" + domainID));
		public void set_product_keys(int session, int productID, string adminKey, string rwKey, string roKey) => Do(session, s => Keys["product" + productID] = new[] { adminKey, rwKey, roKey });
		public void set_org_keys(int session, int orgID, string adminKey, string rwKey, string roKey) => Do(session, s => Keys["org" + orgID] = new[] { adminKey, rwKey, roKey });
		public void set_domain_keys(int session, int domainID, string adminKey, string rwKey, string roKey) => Do(session, s => Keys["domain" + domainID] = new[] { adminKey, rwKey, roKey });

		#endregion

		#region Keywords

		/// <summary>Keywords are the plain words without an Eltario form that the session's text held, most frequent first.</summary>
		static keyId[] KeyIds(string scope) => Scope(scope).OrderByDescending(k => k.Value).Select(k => new keyId(k.Key, k.Value)).ToArray();

		public keyId[] get_session_keywords(int session) => Call(session, s => KeyIds("s" + s.Id));
		public keyId[] get_product_keywords(int session) => Call(session, s => KeyIds("p" + s.Data.productID));
		public keyId[] get_org_keywords(int session) => Call(session, s => KeyIds("o" + s.Data.onbehalfID));

		static void DropKeywords(string[] keywords)
		{
			foreach (Dictionary<string, int> scope in Keywords.Values)
				foreach (string k in keywords)
					scope.Remove(k.ToLowerInvariant());
		}

		/// <summary>The keywords are dropped and no longer kept.</summary>
		public void add_keywords_to_stop_list(int session, string[] keywords)
		{
			Do(session, s =>
			{
				StopList.UnionWith(keywords.Select(k => k.ToLowerInvariant()));
				DropKeywords(keywords);
			});
		}

		/// <summary>Each keyword becomes a custom meaning in the domain, and leaves the keyword lists.</summary>
		public void migrate_keywords_with_meaning(int session, string[] keywords, int domainID)
		{
			Do(session, s =>
			{
				foreach (string k in keywords)
					Meanings.Add(new Meaning { Id = ++LastId, Custom = true, Word = k, Part = "", Text = "", Domain = domainID });
				DropKeywords(keywords);
			});
		}

		#endregion
	}
}
