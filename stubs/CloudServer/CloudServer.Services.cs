// Stands in for the smaller Autodesk services: the schema service ({base}/schema/v3: get and batch-get of property-set
// schemas), the events service ({base}/fevnt/v1 and {base}/fevent/v1: subscriptions and credentials), authentication
// ({base}/authentication/v2: authorize and token, with PKCE or a client secret, issuing unsigned JWT-shaped tokens) and
// the signed-in user's profile ({base}/userprofile/v1/users/@me, from the token's claims) and the list of the
// connectors' latest versions ({base}/connector_versions.json, as published with PublishConnectorVersion).
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DataExchange.CloudStandIn
{
    public sealed partial class CloudServer
    {
        private readonly Dictionary<string, JObject> schemas = new Dictionary<string, JObject>();
        private readonly List<JObject> subscriptions = new List<JObject>();
        private readonly Dictionary<string, string> clients = new Dictionary<string, string>(); // client id -> secret (null: public)
        private readonly Dictionary<string, Grant> codes = new Dictionary<string, Grant>();
        private readonly Dictionary<string, Grant> refreshTokens = new Dictionary<string, Grant>();
        private readonly JArray connectorVersions = new JArray();
        private SignedInUser user;

        /// <summary>Lifetime of the access tokens the token endpoint issues.</summary>
        private const int TokenLifetimeSeconds = 3600;

        private sealed class SignedInUser
        {
            public string Id, Name, Email;
        }

        private sealed class Grant
        {
            public string ClientId, RedirectUri, Challenge, Method, Scope;
            public SignedInUser User;
            public DateTime Expires;
        }

        private void MapServices()
        {
            Map("GET", "schema/v3/schemas/propertySets:{id}", c => new JObject { ["schema"] = (schemas.TryGetValue(c.Var("id"), out var s) ? s : throw NotFound("Schema", c.Var("id"))).DeepClone() });
            Map("POST", "schema/v3/schemas:batch-get", BatchGetSchemas);
            foreach (var svc in new[] { "fevnt", "fevent" })
            {
                Map("POST", svc + "/v1/subscriptions", Subscribe);
                Map("GET", svc + "/v1/subscriptions", ListSubscriptions);
                Map("PATCH", svc + "/v1/subscriptions/{id}", PatchSubscription);
                Map("DELETE", svc + "/v1/subscriptions/{id}", c => { subscriptions.Remove(FindSubscription(c)); return new JObject(); });
                Map("GET", svc + "/v1/credentials", c => new JObject { ["pubNubSubscriptionKey"] = "sub-c-" + Hash("subscribe:" + c.UserId), ["pubNubCipherKey"] = Hash("cipher:" + c.UserId) });
            }
            // Unlike the real profile service, which keeps first and last names as their own
            // fields, this stub splits userName at its first space: "Ana Maria Lopez" gives
            // firstName "Ana" and lastName "Maria Lopez", and a one-word name gives an empty
            // lastName.
            Map("GET", "userprofile/v1/users/@me", c => new JObject
            {
                ["userId"] = c.UserId, ["userName"] = c.UserName, ["emailId"] = c.Email,
                ["firstName"] = c.UserName.Split(' ')[0], ["lastName"] = c.UserName.Substring(c.UserName.Split(' ')[0].Length).Trim(),
            });
            Map("GET", "connector_versions.json", c => connectorVersions.DeepClone(), open: true);
            Map("GET", "authentication/v2/authorize", Authorize, open: true);
            Map("POST", "authentication/v2/token", Token, open: true);
        }

        /// <summary>Publishes the latest version of a connector (by its name) in connector_versions.json, in place of the one published before.</summary>
        public void PublishConnectorVersion(string name, string version, string downloadUrl)
        {
            lock (gate)
            {
                connectorVersions.Where(published => (string)published["name"] == name).ToList().ForEach(published => published.Remove());
                connectorVersions.Add(new JObject { ["name"] = name, ["version"] = version, ["download_url"] = downloadUrl });
            }
        }

        private static string Hash(string text)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Take(16).Select(b => b.ToString("x2")));
            }
        }

        // ---- schema service --------------------------------------------------------------------------------------

        /// <summary>Body: [{qualifier,name,semanticVersion,schemaType}] (at most 50); answers [{id, schema}] or [{id, errors}] per entry.</summary>
        private object BatchGetSchemas(Call c)
        {
            var wanted = c.Json as JArray ?? throw new HttpError(400, "BAD_INPUT", "A JSON array body is required");
            if (wanted.Count > 50)
            {
                throw new HttpError(400, "BAD_INPUT", "At most 50 schemas per batch");
            }
            return new JArray(wanted.Select(w =>
            {
                string id = $"{S(w, "qualifier")}:{S(w, "name")}-{S(w, "semanticVersion")}";
                return schemas.TryGetValue(id, out var s)
                    ? new JObject { ["id"] = id, ["schema"] = s.DeepClone() }
                    : new JObject { ["id"] = id, ["errors"] = new JArray(ErrorJson(404, "NOT_FOUND", $"Schema {id} was not found")) };
            }));
        }

        // ---- events ----------------------------------------------------------------------------------------------

        private JObject FindSubscription(Call c) =>
            subscriptions.FirstOrDefault(s => (string)s["subscriptionID"] == c.Var("id") && (string)s["userID"] == c.UserId) ?? throw NotFound("Subscription", c.Var("id"));

        private object Subscribe(Call c)
        {
            string entity = S(c.Object, "entityUrn"), eventType = S(c.Object, "eventType");
            if (entity == null || eventType == null)
            {
                throw new HttpError(400, "BAD_INPUT", "entityUrn and eventType are required");
            }
            const string exchangeUrn = "urn:autodesk.data:exchange:";
            if (entity.StartsWith(exchangeUrn) && !(exchanges.TryGetValue(entity.Substring(exchangeUrn.Length), out var ex) && !ex.Deleted))
            {
                throw NotFound("Exchange", entity);
            }
            if (subscriptions.Any(s => (string)s["userID"] == c.UserId && (string)s["entityUrn"] == entity && (string)s["eventType"] == eventType))
            {
                throw new HttpError(409, "CONFLICT", $"Already subscribed to {eventType} of {entity}");
            }
            var sub = new JObject
            {
                ["subscriptionID"] = NewId(), ["entityUrn"] = entity, ["permissionUrn"] = S(c.Object, "permissionUrn"), ["eventType"] = eventType,
                ["protocol"] = S(c.Object, "protocol"), ["channel"] = S(c.Object, "channel"), ["subscriptionExpiry"] = S(c.Object, "subscriptionExpiry"),
                ["created"] = Now(), ["createdBy"] = c.UserId, ["updated"] = Now(), ["updatedBy"] = c.UserId, ["clientID"] = c.ClientId, ["userID"] = c.UserId,
            };
            subscriptions.Add(sub);
            return sub.DeepClone();
        }

        /// <summary>The caller's subscriptions; pagination.nextUrl is relative to the events base ({base}/fevent).</summary>
        private object ListSubscriptions(Call c)
        {
            var page = Paged(subscriptions.Where(s => (string)s["userID"] == c.UserId).Select(s => (JObject)s.DeepClone()).ToList(), c, 50);
            var next = (string)page["pagination"]["cursor"];
            page["pagination"]["nextUrl"] = next == null ? null : $"/v1/subscriptions?cursor={next}&limit={page["pagination"]["limit"]}";
            return page;
        }

        private object PatchSubscription(Call c)
        {
            var sub = FindSubscription(c);
            sub["subscriptionExpiry"] = S(c.Object, "subscriptionExpiry") ?? throw new HttpError(400, "BAD_INPUT", "subscriptionExpiry is required");
            sub["updated"] = Now();
            sub["updatedBy"] = c.UserId;
            return sub.DeepClone();
        }

        // ---- authentication --------------------------------------------------------------------------------------

        private static HttpError OAuthError(int status, string error, string description) =>
            new HttpError(status, error, description, new JObject { ["error"] = error, ["error_description"] = description });

        /// <summary>Signs in the seeded user at once and redirects to redirect_uri with code and state (or error and state).</summary>
        private object Authorize(Call c)
        {
            string clientId = c.Q("client_id"), redirect = c.Q("redirect_uri"), state = c.Q("state"), method = c.Q("code_challenge_method") ?? "plain";
            if (clientId == null || !clients.ContainsKey(clientId))
            {
                throw OAuthError(400, "invalid_client", "Unknown client_id " + clientId);
            }
            if (redirect == null || !Uri.IsWellFormedUriString(redirect, UriKind.Absolute))
            {
                throw OAuthError(400, "invalid_request", "redirect_uri is required");
            }
            // Where the real authorize endpoint would show a sign-in page, this stub only checks
            // whether a user has been seeded; with none, it redirects back at once with
            // error=login_required.
            string error = c.Q("response_type") != "code" ? "unsupported_response_type"
                : user == null ? "login_required"
                : c.Q("code_challenge") != null && method != "S256" && method != "plain" ? "invalid_request"
                : null;
            var query = new List<string>();
            if (error == null)
            {
                string code = B64Url(Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray());
                codes[code] = new Grant
                {
                    ClientId = clientId, RedirectUri = redirect, Challenge = c.Q("code_challenge"), Method = method, Scope = c.Q("scope") ?? "",
                    User = user, Expires = DateTime.UtcNow.AddMinutes(5),
                };
                query.Add("code=" + code);
            }
            else
            {
                query.Add("error=" + error);
            }
            if (state != null)
            {
                query.Add("state=" + Uri.EscapeDataString(state));
            }
            return new Reply { Status = 302, Location = redirect + (redirect.Contains("?") ? "&" : "?") + string.Join("&", query) };
        }

        /// <summary>
        /// grant_type=authorization_code (code bound to client and redirect_uri; code_verifier when the code has a challenge,
        /// else the client secret) or refresh_token (single use). Client secret by form field or Basic header.
        /// </summary>
        private object Token(Call c)
        {
            var form = ParseForm(Encoding.UTF8.GetString(c.Body));
            string Get(string key) => form.TryGetValue(key, out var v) && v.Length > 0 ? v : null;
            string clientId = Get("client_id"), secret = Get("client_secret"), basic = c.Headers["Authorization"];
            if (basic != null && basic.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(basic.Substring(6).Trim())).Split(new[] { ':' }, 2);
                clientId = clientId ?? pair[0];
                secret = secret ?? (pair.Length > 1 ? pair[1] : null);
            }
            if (clientId == null || !clients.TryGetValue(clientId, out var registered))
            {
                throw OAuthError(401, "invalid_client", "Unknown client_id " + clientId);
            }
            if (secret != null && secret != registered)
            {
                throw OAuthError(401, "invalid_client", "Wrong client_secret");
            }
            Grant grant;
            switch (Get("grant_type"))
            {
                case "authorization_code":
                    if (!codes.TryGetValue(Get("code") ?? "", out grant))
                    {
                        throw OAuthError(400, "invalid_grant", "Unknown or already used code");
                    }
                    codes.Remove(Get("code"));
                    if (grant.Expires < DateTime.UtcNow || grant.ClientId != clientId || !string.Equals(grant.RedirectUri, Get("redirect_uri"), StringComparison.OrdinalIgnoreCase))
                    {
                        throw OAuthError(400, "invalid_grant", "The code is expired or was issued to another client or redirect_uri");
                    }
                    if (grant.Challenge != null)
                    {
                        string verifier = Get("code_verifier") ?? throw OAuthError(400, "invalid_grant", "code_verifier is required");
                        string derived = grant.Method == "S256" ? B64Url(SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(verifier))) : verifier;
                        if (derived != grant.Challenge)
                        {
                            throw OAuthError(400, "invalid_grant", "code_verifier does not match code_challenge");
                        }
                    }
                    else if (registered == null || secret == null)
                    {
                        throw OAuthError(401, "invalid_client", "client_secret (or PKCE) is required");
                    }
                    break;
                case "refresh_token":
                    if (!refreshTokens.TryGetValue(Get("refresh_token") ?? "", out grant) || grant.ClientId != clientId)
                    {
                        throw OAuthError(400, "invalid_grant", "Unknown or already used refresh_token");
                    }
                    if (grant.Challenge == null && registered != null && secret == null)
                    {
                        throw OAuthError(401, "invalid_client", "client_secret is required");
                    }
                    refreshTokens.Remove(Get("refresh_token"));
                    break;
                default:
                    throw OAuthError(400, "unsupported_grant_type", "Unsupported grant_type " + Get("grant_type"));
            }
            return IssueToken(grant);
        }

        /// <summary>An unsigned JWT ("alg":"none") carrying sub, client_id, scope and exp, plus a new single-use refresh token.</summary>
        private JObject IssueToken(Grant grant)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new JObject
            {
                ["iss"] = BaseUrl + "/authentication/v2", ["sub"] = grant.User.Id, ["userid"] = grant.User.Id, ["name"] = grant.User.Name,
                ["email"] = grant.User.Email, ["client_id"] = grant.ClientId, ["scope"] = new JArray(grant.Scope.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)),
                ["iat"] = now, ["exp"] = now + TokenLifetimeSeconds, ["jti"] = NewId(),
            };
            string Part(JObject o) => B64Url(Encoding.UTF8.GetBytes(o.ToString(Newtonsoft.Json.Formatting.None)));
            string refresh = B64Url(Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray());
            refreshTokens[refresh] = grant;
            return new JObject
            {
                ["access_token"] = Part(new JObject { ["alg"] = "none", ["typ"] = "JWT" }) + "." + Part(claims) + ".",
                ["token_type"] = "Bearer",
                ["expires_in"] = TokenLifetimeSeconds,
                ["refresh_token"] = refresh,
            };
        }
    }
}
