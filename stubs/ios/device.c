/*
 * A stand-in for the iPhone and its frameworks (Foundation, UIKit, Accounts, Social, Twitter,
 * MessageUI), not the real thing. It exports the native entry points UP_... that the library
 * calls through DllImport("__Internal"), so that the library runs on a desktop machine: the test
 * and example projects build it into lib__Internal.so beside their output.
 *
 * It plays a device with every service set up. Objects are a table from Uuid to class name and
 * stored fields; what a setter stores, the getter returns. Handlers are callback ids that it
 * calls at once, inside the call that causes them, through the entry UP_CoreXT_init hands it.
 * Objects cross as Uuid strings, values as JSON (a wrapper inside JSON as
 * {"_class": "...", "_uuid": "..."}).
 *
 * Three exports are for tests and the example alone, playing the person at the screen and the
 * system: UPStub_finish closes a sheet or composer, UPStub_post posts a notification, and
 * UPStub_describe shows an object's stored fields as JSON. The object "device" counts the
 * module's start calls (coreInits, socialInits, trialChecks).
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void (*Entry)(const char *id, const char *argsJson);

typedef struct Field { char *key, *val; int raw; struct Field *next; } Field;
typedef struct Obj { char uuid[32]; const char *cls; Field *fields; } Obj;
typedef struct Observer { char *id, *name, *object, *block; int live; } Observer;
typedef struct Buf { char *s; size_t n, cap; } Buf;

static Entry entry;
static Obj **objs;
static int nobjs;
static Observer **observers;
static int nobservers;

/* The classes the device holds, with the selectors their instances answer. */
static const char *classes[][2] = {
	{"NSObject", "init"},
	{"NSURL", "init initWithString: absoluteString"},
	{"NSData", "init initWithBytes:length: length getBytes:length:"},
	{"NSError", "init code domain"},
	{"NSHTTPURLResponse", "init statusCode"},
	{"NSURLRequest", "init URL"},
	{"NSNotificationCenter", "init addObserverForName:object:queue:usingBlock: removeObserver:"},
	{"UIViewController", "init"},
	{"UINavigationController", "init"},
	{"UIImage", "init initWithData:"},
	{"UIActivityViewController", "init initWithActivityItems:applicationActivities: setCompletionHandler: excludedActivityTypes setExcludedActivityTypes:"},
	{"ACAccount", "init initWithAccountType: accountDescription setAccountDescription: accountType setAccountType: credential setCredential: identifier username setUsername:"},
	{"ACAccountType", "init accessGranted accountTypeDescription identifier"},
	{"ACAccountCredential", "init initWithOAuthToken:tokenSecret: initWithOAuth2Token:refreshToken:expiryDate: oauthToken setOauthToken:"},
	{"ACAccountStore", "init accounts accountsWithAccountType: accountTypeWithAccountTypeIdentifier: accountWithIdentifier: removeAccount:withCompletionHandler: renewCredentialsForAccount:completion: requestAccessToAccountsWithType:options:completion: requestAccessToAccountsWithType:withCompletionHandler: saveAccount:withCompletionHandler:"},
	{"SLComposeViewController", "init setCompletionHandler: serviceType addImage: addURL: removeAllImages removeAllURLs setInitialText:"},
	{"SLRequest", "init account setAccount: parameters requestMethod URL addMultipartData:withName:type:filename: performRequestWithHandler: preparedURLRequest"},
	{"TWRequest", "init initWithURL:parameters:requestMethod: account setAccount: parameters requestMethod URL addMultiPartData:withName:type: performRequestWithHandler: signedURLRequest"},
	{"TWTweetComposeViewController", "init setCompletionHandler: addImage: addURL: removeAllImages removeAllURLs setInitialText:"},
	{"MFMailComposeViewController", "init mailComposeDelegate setMailComposeDelegate: addAttachmentData:mimeType:fileName: setBccRecipients: setCcRecipients: setMessageBody:isHTML: setSubject: setToRecipients:"},
	{"MFMessageComposeViewController", "init body setBody: messageComposeDelegate setMessageComposeDelegate: recipients setRecipients:"},
	{"UP_MFMailComposeViewControllerDelegate", "init mailComposeController:didFinishWithResult:error:"},
	{"UP_MFMessageComposeViewControllerDelegate", "init messageComposeViewController:didFinishWithResult:"},
};

static const char *accountTypes[][2] = {
	{"com.apple.twitter", "Twitter"},
	{"com.apple.facebook", "Facebook"},
	{"com.apple.sinaweibo", "Sina Weibo"},
};

static const char *serviceTypes[] = {"com.apple.social.twitter", "com.apple.social.facebook", "com.apple.social.sinaweibo"};

#define COUNT(a) ((int)(sizeof(a) / sizeof((a)[0])))
#define ACErrorDomain "com.apple.accounts"
enum { ACErrorUnknown = 1, ACErrorAccountTypeInvalid = 4, ACErrorAccountNotFound = 6 };

/* Text building. */

static void add(Buf *b, const char *s) {
	size_t len = strlen(s);
	if (b->n + len + 1 > b->cap) {
		b->cap = (b->n + len + 1) * 2;
		b->s = realloc(b->s, b->cap);
	}
	memcpy(b->s + b->n, s, len + 1);
	b->n += len;
}

static void vaddf(Buf *b, const char *format, va_list args) {
	va_list copy;
	va_copy(copy, args);
	int len = vsnprintf(NULL, 0, format, copy);
	va_end(copy);
	char *text = malloc(len + 1);
	vsnprintf(text, len + 1, format, args);
	add(b, text);
	free(text);
}

static void addf(Buf *b, const char *format, ...) {
	va_list args;
	va_start(args, format);
	vaddf(b, format, args);
	va_end(args);
}

/* Adds s as a JSON string, or null. */
static void addjson(Buf *b, const char *s) {
	if (!s) {
		add(b, "null");
		return;
	}
	add(b, "\"");
	for (; *s; s++) {
		if (*s == '"' || *s == '\\')
			addf(b, "\\%c", *s);
		else if ((unsigned char)*s < 0x20)
			addf(b, "\\u%04x", *s);
		else
			addf(b, "%c", *s);
	}
	add(b, "\"");
}

static char *ret(const char *s) {
	return s ? strdup(s) : NULL;
}

static int same(const char *a, const char *b) {
	return a && b && strcmp(a, b) == 0;
}

/* Objects and their fields. */

static Obj *find(const char *uuid) {
	for (int i = 0; uuid && i < nobjs; i++)
		if (strcmp(objs[i]->uuid, uuid) == 0)
			return objs[i];
	return NULL;
}

static const char *knownClass(const char *cls) {
	for (int i = 0; cls && i < COUNT(classes); i++)
		if (strcmp(classes[i][0], cls) == 0)
			return classes[i][0];
	return NULL;
}

/* A new object of a class the device holds; its Uuid is given, or a new one. */
static Obj *make(const char *cls, const char *uuid) {
	Obj *o = calloc(1, sizeof(Obj));
	o->cls = cls;
	if (uuid)
		snprintf(o->uuid, sizeof o->uuid, "%s", uuid);
	else
		snprintf(o->uuid, sizeof o->uuid, "%08X-%d", (unsigned)(nobjs + 1) * 2654435761u, nobjs + 1);
	objs = realloc(objs, (nobjs + 1) * sizeof(Obj *));
	objs[nobjs++] = o;
	return o;
}

static Field *field(const char *uuid, const char *key) {
	Obj *o = find(uuid);
	for (Field *f = o ? o->fields : NULL; f; f = f->next)
		if (strcmp(f->key, key) == 0)
			return f;
	return NULL;
}

static const char *get(const char *uuid, const char *key) {
	Field *f = field(uuid, key);
	return f ? f->val : NULL;
}

static int getInt(const char *uuid, const char *key) {
	const char *n = get(uuid, key);
	return n ? atoi(n) : 0;
}

/* Stores a value, raw JSON when raw is set, else a string; NULL is null. */
static void put(const char *uuid, const char *key, const char *val, int raw) {
	Obj *o = find(uuid);
	Field *f = field(uuid, key);
	if (!o)
		return;
	if (!f) {
		f = calloc(1, sizeof(Field));
		f->key = strdup(key);
		f->next = o->fields;
		o->fields = f;
	}
	char *old = f->val;
	f->val = ret(val);
	f->raw = raw;
	free(old);
}

static void putf(const char *uuid, const char *key, const char *format, ...) {
	Buf b = {0};
	va_list args;
	va_start(args, format);
	vaddf(&b, format, args);
	va_end(args);
	put(uuid, key, b.s, 1);
	free(b.s);
}

/* Appends a JSON value to the JSON array stored under key. */
static void append(const char *uuid, const char *key, const char *item) {
	const char *old = get(uuid, key);
	Buf b = {0};
	if (!old || strcmp(old, "[]") == 0) {
		add(&b, "[");
	} else {
		add(&b, old);
		b.s[--b.n] = ',';
	}
	add(&b, item);
	add(&b, "]");
	put(uuid, key, b.s, 1);
	free(b.s);
}

static void appendString(const char *uuid, const char *key, const char *s) {
	Buf b = {0};
	addjson(&b, s);
	append(uuid, key, b.s);
	free(b.s);
}

/* Appends a JSON object of named strings, given as name, value, ..., NULL, to the array under key. */
static void appendRecord(const char *uuid, const char *key, ...) {
	Buf b = {0};
	va_list args;
	va_start(args, key);
	add(&b, "{");
	for (const char *name; (name = va_arg(args, const char *)) != NULL; ) {
		addf(&b, "%s\"%s\":", b.n > 1 ? "," : "", name);
		addjson(&b, va_arg(args, const char *));
	}
	va_end(args);
	add(&b, "}");
	append(uuid, key, b.s);
	free(b.s);
}

/* The object of that class whose field key holds the string value. */
static Obj *findBy(const char *cls, const char *key, const char *value) {
	for (int i = 0; i < nobjs; i++)
		if (strcmp(objs[i]->cls, cls) == 0 && same(get(objs[i]->uuid, key), value))
			return objs[i];
	return NULL;
}

static void count(const char *key) {
	if (!find("device"))
		make("UIDevice", "device");
	putf("device", key, "%d", getInt("device", key) + 1);
}

/* Calls a handler by its id with the arguments as a JSON object. */
static void call(const char *id, const char *args) {
	if (!id || !*id || !entry)
		return;
	char *idCopy = strdup(id), *argsCopy = strdup(args);
	entry(idCopy, argsCopy);
	free(idCopy);
	free(argsCopy);
}

static const char *newError(const char *domain, int code) {
	Obj *e = make("NSError", NULL);
	put(e->uuid, "domain", domain, 0);
	putf(e->uuid, "code", "%d", code);
	return e->uuid;
}

/* Calls back {"<flag>": <value>, "error": <an NSError of that code, or "">}. */
static void callResult(const char *block, const char *flag, const char *value, int errorCode) {
	Buf b = {0};
	addf(&b, "{\"%s\":%s,\"error\":\"%s\"}", flag, value, errorCode ? newError(ACErrorDomain, errorCode) : "");
	call(block, b.s);
	free(b.s);
}

static void post(const char *name, const char *sender, const char *userInfo) {
	Buf b = {0};
	add(&b, "{\"name\":");
	addjson(&b, name);
	add(&b, ",\"object\":");
	addjson(&b, sender);
	addf(&b, ",\"userInfo\":%s}", userInfo && *userInfo ? userInfo : "null");
	for (int i = 0; i < nobservers; i++) {
		Observer *o = observers[i];
		if (o->live && (!o->name || same(o->name, name)) && (!o->object || same(o->object, sender)))
			call(o->block, b.s);
	}
	free(b.s);
}

/* Core and module start. */

void UP_CoreXT_init(Entry callbackEntry) {
	entry = callbackEntry;
	count("coreInits");
}

int UP_CoreXT_isTrial(void) {
	count("trialChecks");
	return 1;
}

int UP_SocialXT_init(void) {
	count("socialInits");
	return 1;
}

char *UP_NSObject_alloc_init(const char *className) {
	const char *cls = knownClass(className);
	return cls ? ret(make(cls, NULL)->uuid) : NULL;
}

int UP_NSObject_instancesRespondToSelector(const char *className, const char *selector) {
	for (int i = 0; className && selector && *selector && i < COUNT(classes); i++) {
		if (strcmp(classes[i][0], className) != 0)
			continue;
		size_t len = strlen(selector);
		for (const char *p = strstr(classes[i][1], selector); p; p = strstr(p + 1, selector))
			if ((p == classes[i][1] || p[-1] == ' ') && (p[len] == ' ' || p[len] == '\0'))
				return 1;
	}
	return 0;
}

void UP_ProtocolBase_add_optionals(const char *uuid, const char *selectorsJson) {
	put(uuid, "optionals", selectorsJson, 1);
}

/* Property accessors: what the setter stores, the getter returns. */

#define GETTER(cls, prop) char *UP_##cls##_get_##prop(const char *o) { return ret(get(o, #prop)); }
#define SETTER(cls, prop, raw) void UP_##cls##_set_##prop(const char *o, const char *v) { put(o, #prop, v, raw); }
#define PROPERTY(cls, prop, raw) GETTER(cls, prop) SETTER(cls, prop, raw)
#define STORE(cls, method, key, raw) void UP_##cls##_##method(const char *o, const char *v) { put(o, key, v, raw); }

/* Foundation */

char *UP_NSURL_alloc_initWithString_(const char *className, const char *URLString) {
	if (!URLString || !*URLString)
		return NULL;
	Obj *o = make("NSURL", NULL);
	put(o->uuid, "absoluteString", URLString, 0);
	return ret(o->uuid);
}

GETTER(NSURL, absoluteString)

static const char *newData(const unsigned char *bytes, int length) {
	Obj *o = make("NSData", NULL);
	char *hex = malloc(length * 2 + 1);
	for (int i = 0; i < length; i++)
		sprintf(hex + 2 * i, "%02x", bytes[i]);
	hex[length * 2] = '\0';
	put(o->uuid, "bytes", hex, 0);
	putf(o->uuid, "length", "%d", length);
	free(hex);
	return o->uuid;
}

char *UP_NSData_alloc_initWithBytes_length_(const char *className, const unsigned char *bytes, int length) {
	return ret(newData(bytes, length));
}

int UP_NSData_get_length(const char *o) {
	return getInt(o, "length");
}

void UP_NSData_getBytes_length_(const char *o, unsigned char *buffer, int length) {
	const char *hex = get(o, "bytes");
	for (int i = 0; hex && i < length && hex[2 * i]; i++)
		sscanf(hex + 2 * i, "%2hhx", &buffer[i]);
}

int UP_NSError_get_code(const char *o) {
	return getInt(o, "code");
}

GETTER(NSError, domain)

int UP_NSHTTPURLResponse_get_statusCode(const char *o) {
	return getInt(o, "statusCode");
}

GETTER(NSURLRequest, URL)

char *UP_NSNotificationCenter_defaultCenter(void) {
	Obj *o = find("defaultCenter");
	return ret((o ? o : make("NSNotificationCenter", "defaultCenter"))->uuid);
}

char *UP_NSNotificationCenter_addObserverForName_object_usingBlock_(const char *center, const char *name, const char *object, const char *block) {
	Observer *o = calloc(1, sizeof(Observer));
	char id[32];
	snprintf(id, sizeof id, "observer-%d", nobservers + 1);
	o->id = strdup(id);
	o->name = ret(name);
	o->object = ret(object);
	o->block = ret(block);
	o->live = 1;
	observers = realloc(observers, (nobservers + 1) * sizeof(Observer *));
	observers[nobservers++] = o;
	return ret(o->id);
}

void UP_NSNotificationCenter_removeObserver_(const char *center, const char *observer) {
	for (int i = 0; i < nobservers; i++)
		if (same(observers[i]->id, observer))
			observers[i]->live = 0;
}

/* UIKit */

char *UP_UIImage_alloc_initWithData_(const char *className, const char *data) {
	if (!find(data))
		return NULL;
	Obj *o = make("UIImage", NULL);
	put(o->uuid, "data", data, 0);
	return ret(o->uuid);
}

char *UP_UIActivityViewController_alloc_initWithActivityItems_applicationActivities_(const char *className, const char *activityItems, const char *applicationActivities) {
	Obj *o = make("UIActivityViewController", NULL);
	put(o->uuid, "activityItems", activityItems, 1);
	put(o->uuid, "applicationActivities", applicationActivities, 1);
	return ret(o->uuid);
}

SETTER(UIActivityViewController, completionHandler, 0)
PROPERTY(UIActivityViewController, excludedActivityTypes, 1)

/* Accounts */

char *UP_ACAccountStore_accountTypeWithAccountTypeIdentifier_(const char *store, const char *typeIdentifier) {
	for (int i = 0; i < COUNT(accountTypes); i++) {
		if (!same(accountTypes[i][0], typeIdentifier))
			continue;
		Obj *o = findBy("ACAccountType", "identifier", typeIdentifier);
		if (!o) {
			o = make("ACAccountType", NULL);
			put(o->uuid, "identifier", accountTypes[i][0], 0);
			put(o->uuid, "accountTypeDescription", accountTypes[i][1], 0);
			put(o->uuid, "accessGranted", "false", 1);
		}
		return ret(o->uuid);
	}
	return NULL;
}

int UP_ACAccountType_get_accessGranted(const char *o) {
	return same(get(o, "accessGranted"), "true");
}

GETTER(ACAccountType, accountTypeDescription)
GETTER(ACAccountType, identifier)

static void requestAccess(const char *type, const char *options, const char *block) {
	Obj *o = find(type);
	if (!o || strcmp(o->cls, "ACAccountType") != 0) {
		callResult(block, "granted", "false", ACErrorAccountTypeInvalid);
		return;
	}
	put(type, "accessGranted", "true", 1);
	if (options)
		put(type, "accessOptions", options, 1);
	callResult(block, "granted", "true", 0);
}

void UP_ACAccountStore_requestAccessToAccountsWithType_options_completion_(const char *store, const char *type, const char *options, const char *completion) {
	requestAccess(type, options, completion);
}

void UP_ACAccountStore_requestAccessToAccountsWithType_withCompletionHandler_(const char *store, const char *type, const char *handler) {
	requestAccess(type, NULL, handler);
}

/* The saved accounts, of one type or of all, as a JSON array of references. */
static char *accounts(const char *type) {
	Buf b = {0};
	add(&b, "[");
	for (int i = 0; i < nobjs; i++) {
		const char *uuid = objs[i]->uuid;
		if (strcmp(objs[i]->cls, "ACAccount") != 0 || !get(uuid, "identifier") || (type && !same(get(uuid, "accountType"), type)))
			continue;
		addf(&b, "%s{\"_class\":\"ACAccount\",\"_uuid\":\"%s\"}", b.n > 1 ? "," : "", uuid);
	}
	add(&b, "]");
	return b.s;
}

char *UP_ACAccountStore_get_accounts(const char *store) {
	return accounts(NULL);
}

char *UP_ACAccountStore_accountsWithAccountType_(const char *store, const char *type) {
	return accounts(type);
}

char *UP_ACAccountStore_accountWithIdentifier_(const char *store, const char *identifier) {
	Obj *o = findBy("ACAccount", "identifier", identifier);
	return o ? ret(o->uuid) : NULL;
}

static int isAccount(const char *account) {
	Obj *o = find(account);
	return o && strcmp(o->cls, "ACAccount") == 0;
}

void UP_ACAccountStore_saveAccount_withCompletionHandler_(const char *store, const char *account, const char *handler) {
	if (!isAccount(account)) {
		callResult(handler, "success", "false", ACErrorUnknown);
		return;
	}
	if (!get(account, "identifier")) {
		char identifier[48];
		snprintf(identifier, sizeof identifier, "ACCOUNT-%s", account);
		put(account, "identifier", identifier, 0);
	}
	callResult(handler, "success", "true", 0);
	post("ACAccountStoreDidChangeNotification", store, NULL);
}

void UP_ACAccountStore_removeAccount_withCompletionHandler_(const char *store, const char *account, const char *handler) {
	if (!isAccount(account) || !get(account, "identifier")) {
		callResult(handler, "success", "false", ACErrorAccountNotFound);
		return;
	}
	put(account, "identifier", NULL, 0);
	callResult(handler, "success", "true", 0);
	post("ACAccountStoreDidChangeNotification", store, NULL);
}

void UP_ACAccountStore_renewCredentialsForAccount_completion_(const char *store, const char *account, const char *handler) {
	int saved = isAccount(account) && get(account, "identifier");
	callResult(handler, "renewResult", saved ? "0" : "2", saved ? 0 : ACErrorAccountNotFound);
}

char *UP_ACAccount_alloc_initWithAccountType_(const char *className, const char *type) {
	Obj *o = make("ACAccount", NULL);
	put(o->uuid, "accountType", type, 0);
	return ret(o->uuid);
}

PROPERTY(ACAccount, accountDescription, 0)
PROPERTY(ACAccount, accountType, 0)
PROPERTY(ACAccount, credential, 0)
PROPERTY(ACAccount, username, 0)
GETTER(ACAccount, identifier)

char *UP_ACAccountCredential_alloc_initWithOAuthToken_tokenSecret_(const char *className, const char *token, const char *secret) {
	Obj *o = make("ACAccountCredential", NULL);
	put(o->uuid, "oauthToken", token, 0);
	put(o->uuid, "tokenSecret", secret, 0);
	return ret(o->uuid);
}

char *UP_ACAccountCredential_alloc_initWithOAuth2Token_refreshToken_expiryDate_(const char *className, const char *token, const char *refreshToken, double expiryDate) {
	Obj *o = make("ACAccountCredential", NULL);
	put(o->uuid, "oauthToken", token, 0);
	put(o->uuid, "refreshToken", refreshToken, 0);
	putf(o->uuid, "expiryDate", "%.15g", expiryDate);
	return ret(o->uuid);
}

PROPERTY(ACAccountCredential, oauthToken, 0)

/* Compose sheets: SLComposeViewController and TWTweetComposeViewController. */

static int isService(const char *serviceType) {
	for (int i = 0; i < COUNT(serviceTypes); i++)
		if (same(serviceTypes[i], serviceType))
			return 1;
	return 0;
}

int UP_SLComposeViewController_isAvailableForServiceType_(const char *serviceType) {
	return isService(serviceType);
}

char *UP_SLComposeViewController_composeViewControllerForServiceType_(const char *serviceType) {
	if (!isService(serviceType))
		return NULL;
	Obj *o = make("SLComposeViewController", NULL);
	put(o->uuid, "serviceType", serviceType, 0);
	return ret(o->uuid);
}

GETTER(SLComposeViewController, serviceType)

int UP_TWTweetComposeViewController_canSendTweet(void) {
	return 1;
}

static int addTo(const char *o, const char *key, const char *item) {
	if (!find(o) || !find(item))
		return 0;
	appendString(o, key, item);
	return 1;
}

static int clear(const char *o, const char *key) {
	put(o, key, "[]", 1);
	return find(o) != NULL;
}

static int setText(const char *o, const char *text) {
	put(o, "initialText", text, 0);
	return find(o) != NULL;
}

#define COMPOSE_SHEET(cls) \
	SETTER(cls, completionHandler, 0) \
	int UP_##cls##_addImage_(const char *o, const char *image) { return addTo(o, "images", image); } \
	int UP_##cls##_addURL_(const char *o, const char *url) { return addTo(o, "URLs", url); } \
	int UP_##cls##_removeAllImages(const char *o) { return clear(o, "images"); } \
	int UP_##cls##_removeAllURLs(const char *o) { return clear(o, "URLs"); } \
	int UP_##cls##_setInitialText_(const char *o, const char *text) { return setText(o, text); }

COMPOSE_SHEET(SLComposeViewController)
COMPOSE_SHEET(TWTweetComposeViewController)

/* Requests: SLRequest and TWRequest. */

static char *newRequest(const char *cls, const char *url, const char *parameters, int requestMethod) {
	Obj *o = make(cls, NULL);
	put(o->uuid, "URL", url, 0);
	put(o->uuid, "parameters", parameters, 1);
	putf(o->uuid, "requestMethod", "%d", requestMethod);
	return ret(o->uuid);
}

char *UP_SLRequest_requestForServiceType_requestMethod_URL_parameters_(const char *serviceType, int requestMethod, const char *url, const char *parameters) {
	char *uuid = newRequest("SLRequest", url, parameters, requestMethod);
	put(uuid, "serviceType", serviceType, 0);
	return uuid;
}

char *UP_TWRequest_alloc_initWithURL_parameters_requestMethod_(const char *className, const char *url, const char *parameters, int requestMethod) {
	return newRequest("TWRequest", url, parameters, requestMethod);
}

/* Answers status 200 with data that describes what was sent. */
static void perform(const char *o, const char *handler) {
	static const char *methods[] = {"GET", "POST", "DELETE"};
	const char *url = get(o, "URL"), *parameters = get(o, "parameters"), *parts = get(o, "parts");
	int m = getInt(o, "requestMethod");
	Buf b = {0};
	add(&b, "{\"method\":");
	addjson(&b, m >= 0 && m < COUNT(methods) ? methods[m] : NULL);
	add(&b, ",\"URL\":");
	addjson(&b, get(url, "absoluteString"));
	addf(&b, ",\"parameters\":%s,\"parts\":%s}", parameters ? parameters : "null", parts ? parts : "[]");
	const char *data = newData((const unsigned char *)b.s, (int)b.n);
	Obj *response = make("NSHTTPURLResponse", NULL);
	put(response->uuid, "statusCode", "200", 1);
	put(response->uuid, "URL", url, 0);
	b.n = 0;
	addf(&b, "{\"responseData\":\"%s\",\"urlResponse\":\"%s\",\"error\":\"\"}", data, response->uuid);
	call(handler, b.s);
	free(b.s);
}

static char *urlRequest(const char *o) {
	Obj *request = make("NSURLRequest", NULL);
	put(request->uuid, "URL", get(o, "URL"), 0);
	return ret(request->uuid);
}

#define REQUEST(cls) \
	PROPERTY(cls, account, 0) \
	GETTER(cls, parameters) \
	GETTER(cls, URL) \
	int UP_##cls##_get_requestMethod(const char *o) { return getInt(o, "requestMethod"); } \
	void UP_##cls##_performRequestWithHandler_(const char *o, const char *handler) { perform(o, handler); }

REQUEST(SLRequest)
REQUEST(TWRequest)

void UP_SLRequest_addMultipartData_withName_type_filename_(const char *o, const char *data, const char *name, const char *type, const char *filename) {
	appendRecord(o, "parts", "data", data, "name", name, "type", type, "filename", filename, NULL);
}

void UP_TWRequest_addMultiPartData_withName_type_(const char *o, const char *data, const char *name, const char *type) {
	appendRecord(o, "parts", "data", data, "name", name, "type", type, NULL);
}

char *UP_SLRequest_preparedURLRequest(const char *o) {
	return urlRequest(o);
}

char *UP_TWRequest_signedURLRequest(const char *o) {
	return urlRequest(o);
}

/* MessageUI */

int UP_MFMailComposeViewController_canSendMail(void) {
	return 1;
}

PROPERTY(MFMailComposeViewController, mailComposeDelegate, 0)
STORE(MFMailComposeViewController, setSubject_, "subject", 0)
STORE(MFMailComposeViewController, setToRecipients_, "toRecipients", 1)
STORE(MFMailComposeViewController, setCcRecipients_, "ccRecipients", 1)
STORE(MFMailComposeViewController, setBccRecipients_, "bccRecipients", 1)

void UP_MFMailComposeViewController_setMessageBody_isHTML_(const char *o, const char *body, int isHTML) {
	put(o, "messageBody", body, 0);
	put(o, "isHTML", isHTML ? "true" : "false", 1);
}

void UP_MFMailComposeViewController_addAttachmentData_mimeType_fileName_(const char *o, const char *attachment, const char *mimeType, const char *filename) {
	appendRecord(o, "attachments", "data", attachment, "mimeType", mimeType, "fileName", filename, NULL);
}

STORE(MFMailComposeViewControllerDelegate, set__mailComposeController_didFinishWithResult_error__handler, "handler", 0)

int UP_MFMessageComposeViewController_canSendText(void) {
	return 1;
}

PROPERTY(MFMessageComposeViewController, body, 0)
PROPERTY(MFMessageComposeViewController, messageComposeDelegate, 0)
PROPERTY(MFMessageComposeViewController, recipients, 1)
STORE(MFMessageComposeViewControllerDelegate, set__messageComposeViewController_didFinishWithResult__handler, "handler", 0)

/* The person at the screen and the system, for tests and the example. */

/*
 * Closes a sheet, composer or share sheet: calls its completionHandler with the arguments, or
 * the handler of its delegate with the controller added and, for mail, the error (an NSError of
 * MFMailComposeErrorDomain when the result is Failed, else "").
 */
void UPStub_finish(const char *uuid, const char *argsJson) {
	const char *handler = get(uuid, "completionHandler");
	if (handler) {
		call(handler, argsJson);
		return;
	}
	const char *delegate = get(uuid, "mailComposeDelegate");
	int mail = delegate != NULL;
	if (!delegate)
		delegate = get(uuid, "messageComposeDelegate");
	handler = get(delegate, "handler");
	if (!handler || !argsJson)
		return;
	const char *open = strchr(argsJson, '{'), *close = strrchr(argsJson, '}');
	Buf b = {0};
	add(&b, "{");
	if (open && close > open + 1) {
		addf(&b, "%.*s,", (int)(close - open - 1), open + 1);
	}
	addf(&b, "\"controller\":\"%s\"", uuid);
	if (mail && !strstr(argsJson, "\"error\"")) {
		const char *result = strstr(argsJson, "\"result\"");
		int failed = result && strchr(result, ':') && atoi(strchr(result, ':') + 1) == 3;
		addf(&b, ",\"error\":\"%s\"", failed ? newError("MFMailComposeErrorDomain", 1) : "");
	}
	add(&b, "}");
	call(handler, b.s);
	free(b.s);
}

void UPStub_post(const char *name, const char *senderUuid, const char *userInfoJson) {
	post(name, senderUuid, userInfoJson);
}

char *UPStub_describe(const char *uuid) {
	Obj *o = find(uuid);
	if (!o)
		return NULL;
	Buf b = {0};
	add(&b, "{");
	for (Field *f = o->fields; f; f = f->next) {
		if (b.n > 1)
			add(&b, ",");
		addjson(&b, f->key);
		add(&b, ":");
		if (f->raw && f->val)
			add(&b, f->val);
		else
			addjson(&b, f->val);
	}
	add(&b, "}");
	return b.s;
}
