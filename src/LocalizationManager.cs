/*
 * Keeps process-wide localization state in static fields: the current language, the registered
 * assemblies and model types, tables of static and dynamic resources, and a background worker that
 * fills in missing dynamic values. Registration reads localization attributes through a reflection
 * cache, creates or extends dynamic resources keyed by resource ID, and publishes one message per
 * touched resource once its locks are released. The handler attached in the static constructor
 * turns those messages into work: a token with no value is queued for the worker, and a token that
 * has one cancels pending work and pushes values to the models. A language change sets the thread
 * culture, raises LanguageChanged and publishes a message that retargets the worker queue.
 * Initialize must run, with AppLocalizationProviderType set, before either registration method is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using ZenviRex.Core.Events;
using ZenviRex.Core.Interface;
using ZenviRex.Core.Reflection;
using ZenviRex.LocalizationLibrary.Attributes;
using ZenviRex.LocalizationLibrary.Messaging;
using ZenviRex.LocalizationLibrary.Threading;

namespace ZenviRex.LocalizationLibrary
{
    public class LocalizationManager
    {
        /// <summary>
        /// Backing delegate for LanguageChanged, read once into a local before each raise and
        /// replaced whole by the compare-and-swap loops below rather than changed in place.
        /// </summary>
        private static LanguageChangedEventHandler _languageChanged;
        private static EventHandler _onReset;
        /// <summary>
        /// Volatile so the unlocked read in the CurrentLanguage getter and the inequality test in
        /// ChangeCurrentLanguage see the latest value written under the lock.
        /// </summary>
        private static volatile Language _currentLanguage;
        /// <summary>
        /// Guards initialization, language changes and both registration paths; Initialize holds it
        /// while calling ChangeCurrentLanguage, which takes it again, and a Monitor lock allows
        /// that re-entry on the same thread.
        /// </summary>
        private static object _localizationManagerLock;
        private static Type _appLocalizationProviderType;
        private static LocalizationEngineInfo _engineInfo;
        private static readonly Collection<Assembly> RegisteredAssemblies;
        /// <summary>
        /// Holds model types, not instances, so the properties of a type are scanned and bound to
        /// resources only on the first registration of any instance of that type.
        /// </summary>
        private static readonly Collection<Type> RegisteredLocalizationModels;
        /// <summary>
        /// Holds the registered model instances that receive property values whenever the
        /// PublishAllPropertiesValue overloads run.
        /// </summary>
        private static readonly LocalizationModelsTable LocalizationModelsTable;
        private static readonly DynamicResourcesTable DynamicResourcesTable;
        private static readonly StaticResourcesTable StaticResourcesTable;
        private static readonly LocalizationWorker LocalizationWorker;
        private static bool _isInitialized;
        private static LanguagesProvider _appLanguagesProvider;
        private static double _maxWaitingMillisecondForLocalization;
        private static LocalizationCompletionCallback _onLocalizationCompletionCallback;

        private static Func<DynamicResourceToken, bool> _resourceDisplayerTokenPredicate;

        public static event LanguageChangedEventHandler LanguageChanged
        {
            // Lock-free subscription: read the delegate, build the combined delegate, and store it
            // only if the field still holds what was read.
            add
            {
                LanguageChangedEventHandler currentHandler = _languageChanged;
                LanguageChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = currentHandler;
                    LanguageChangedEventHandler updatedHandler = (LanguageChangedEventHandler)Delegate.Combine(expectedHandler, value);
                    // CompareExchange returns the value it found; if another thread changed the
                    // delegate in between, the loop retries with that value, so neither thread's
                    // subscription is lost.
                    currentHandler = Interlocked.CompareExchange(ref _languageChanged, updatedHandler, expectedHandler);
                }
                while (currentHandler != expectedHandler);
            }

            remove
            {
                // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler
                // that is not subscribed leaves the delegate unchanged.
                LanguageChangedEventHandler currentHandler = _languageChanged;
                LanguageChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = currentHandler;
                    LanguageChangedEventHandler updatedHandler = (LanguageChangedEventHandler)Delegate.Remove(expectedHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _languageChanged, updatedHandler, expectedHandler);
                }
                while (currentHandler != expectedHandler);
            }
        }

        public static event EventHandler OnReset
        {
            // Same compare-and-swap pattern as LanguageChanged, applied to the _onReset field.
            add
            {
                EventHandler currentHandler = _onReset;
                EventHandler expectedHandler;
                do
                {
                    expectedHandler = currentHandler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(expectedHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _onReset
                        , updatedHandler
                        , expectedHandler);
                }
                while (currentHandler != expectedHandler);
            }
            remove
            {
                EventHandler currentHandler = _onReset;
                EventHandler expectedHandler;
                do
                {
                    expectedHandler = currentHandler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(expectedHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _onReset
                        , updatedHandler
                        , expectedHandler);
                }
                while (currentHandler != expectedHandler);
            }
        }

        /// <summary>
        /// Runs once, on first use of the type. The worker is started and the message handler is
        /// attached here, before Initialize is called, so registrations and language changes made
        /// later reach MessagingManager_OnMessage.
        /// </summary>
        static LocalizationManager()
        {
            _localizationManagerLock = new object();
            LocalizationWorker = new LocalizationWorker();

            RegisteredAssemblies = new Collection<Assembly>();
            RegisteredLocalizationModels = new Collection<Type>();
            LocalizationModelsTable = new LocalizationModelsTable();
            StaticResourcesTable = new StaticResourcesTable();
            DynamicResourcesTable = new DynamicResourcesTable();
            // Default of 3000 milliseconds, kept in the field behind the public property and
            // changeable through its setter.
            MaxWaitingMillisecondForLocalization = 3000;

            InitializeTaskManager();
        }

        public static bool IsInitialized
        {
            get
            {
                return _isInitialized;
            }
            private set
            {
                _isInitialized = value;
            }
        }

        public static Language CurrentLanguage
        {
            get
            {
                return _currentLanguage;
            }
            // Goes through ChangeCurrentLanguage, so null throws and assigning the language that
            // is already current raises no event.
            set
            {
                ChangeCurrentLanguage(value);
            }
        }

        public static Type AppLocalizationProviderType
        {
            get
            {
                return _appLocalizationProviderType;
            }
            // Accepts only LocalizationProvider or a subclass of it; null and other types throw
            // and leave the previous value in place.
            set
            {
                if (value == null)
                {
                    throw new InvalidOperationException("You can't assign null.");
                }
                if (typeof(LocalizationProvider).IsAssignableFrom(value) == false)
                {
                    throw new InvalidOperationException("You have to assign a type that inherits from the class LocalizationProvider.");
                }
                _appLocalizationProviderType = value;
            }
        }

        public static LanguagesProvider AppLanguagesProvider
        {
            get
            {
                return _appLanguagesProvider;
            }

            set
            {
                _appLanguagesProvider = value;
            }
        }

        public static LocalizationEngineInfo EngineInfo
        {
            // Created on the first read. SetCurrentTokenLocalization reports the localizing state
            // through this object.
            get
            {
                if (_engineInfo == null)
                {
                    _engineInfo = new LocalizationEngineInfo();
                }
                return _engineInfo;
            }
        }

        public static double MaxWaitingMillisecondForLocalization
        {
            get
            {
                return _maxWaitingMillisecondForLocalization;
            }
            set
            {
                _maxWaitingMillisecondForLocalization = value;
            }
        }

        internal static bool IsDesignTime
        {
            get
            {
                // Stays false when there is no WPF Application or main window yet, so registration
                // then goes ahead as at run time.
                bool isInDesignTime = false;
                if (Application.Current != null && Application.Current.MainWindow != null)
                {
                    isInDesignTime = DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow);
                }
                return isInDesignTime;
            }
        }

        /// <summary>
        /// Only the first successful call has any effect. It throws before taking the lock when no
        /// provider type is set, so a failed call can be repeated once the type is assigned.
        /// </summary>
        public static void Initialize()
        {
            if (IsInitialized == false)
            {
                if (AppLocalizationProviderType == null)
                {
                    throw new InvalidOperationException("You have to assign the property LocalizationProviderType.");
                }

                lock (_localizationManagerLock)
                {
                    if (CurrentLanguage == null)
                    {
                        // Falls back to English only when no language was set beforehand. This
                        // goes through ChangeCurrentLanguage, so LanguageChanged is raised and a
                        // LanguageMessage is published as part of initialization.
                        ChangeCurrentLanguage((Language)"en");
                    }

                    IsInitialized = true;
                }
            }
        }

        /// <summary>
        /// Locks are taken in a fixed order, the resource table before the models table and both
        /// before the registered lists, as the registrations take them, so no other path holding a
        /// subset of them can deadlock with this one; the current language is kept.
        /// </summary>
        public static void Reset()
        {
            lock (LocalizationWorker)
            {
                lock (DynamicResourcesTable)
                {
                    lock (LocalizationModelsTable)
                    {
                        lock (RegisteredLocalizationModels)
                        {
                            lock (StaticResourcesTable)
                            {
                                lock (RegisteredAssemblies)
                                {
                                    // Registered assemblies and model types are forgotten, so
                                    // registering the same assembly or model type again afterwards
                                    // scans its attributes again.
                                    LocalizationWorker.Reset();
                                    RegisteredAssemblies.Clear();
                                    RegisteredLocalizationModels.Clear();
                                    LocalizationModelsTable.Reset();
                                    StaticResourcesTable.Reset();
                                    DynamicResourcesTable.Reset();
                                }
                            }
                        }
                    }
                }
            }

            // Raised after all locks are released, so handlers may call back into the manager.
            // Copied to a local so a concurrent unsubscribe cannot null it between the check and
            // the call.
            EventHandler onReset = _onReset;
            if (onReset != null)
            {
                onReset("LocalizationManager", EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rejects null. Nothing happens when the language equals the current one; otherwise the
        /// swap, the culture update, the event and the message all happen under
        /// _localizationManagerLock.
        /// </summary>
        private static void ChangeCurrentLanguage(Language language)
        {
            if (language == null)
            {
                throw new ArgumentNullException("language parameter shouldn't be null.");
            }

            if (_currentLanguage != language)
            {
                lock (_localizationManagerLock)
                {
                    // Kept so LanguageChangedEventArgs can carry both the new and the previous
                    // language; on the first change, for example through Initialize, the previous
                    // language is null.
                    var oldCurrentLanguage = _currentLanguage;

                    _currentLanguage = language;

                    // Only the calling thread's cultures are changed; other threads, the worker's
                    // included, keep the cultures they already had.
                    EnsureCurrentThreadCulture();

                    // Copied to a local so a concurrent unsubscribe between the null check and the
                    // call cannot leave a null delegate to invoke.
                    LanguageChangedEventHandler languageChanged = _languageChanged;
                    if (languageChanged != null)
                    {
                        languageChanged(null, new LanguageChangedEventArgs(language, oldCurrentLanguage));
                    }


                    // The published LanguageMessage is handled by MessagingManager_OnMessage,
                    // which retargets the worker's queue, pushes values to all models and
                    // republishes resources that still lack a value in the new language.
                    MessagingManager.Publish(new LanguageMessage(language));
                }
            }
        }

        /// <summary>
        /// Builds one culture from the current language code and applies it as both the formatting
        /// culture and the UI culture of the calling thread.
        /// </summary>
        internal static void EnsureCurrentThreadCulture()
        {
            var cultureInfo = new CultureInfo(_currentLanguage.Code);

            if (Thread.CurrentThread.CurrentCulture != cultureInfo)
            {
                Thread.CurrentThread.CurrentCulture = cultureInfo;
            }
            if (Thread.CurrentThread.CurrentUICulture != cultureInfo)
            {
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }
        }

        /// <summary>
        /// Throws before Initialize. A null assembly is ignored. Each assembly is scanned once, and
        /// every ResourceLocalized attribute adds its language and value to the dynamic resource
        /// named by its ResourceID.
        /// </summary>
        public static void RegisterAssembly(Assembly assembly)
        {
            if (IsInitialized == false)
            {
                throw new InvalidOperationException("You can't register an assembly if the LocalizationManager isn't initialized.");
            }

            if (assembly != null)
            {
                var newResources = new List<DynamicResource>();

                lock (_localizationManagerLock)
                {
                    lock (AssemblyManager.ReflectionCache)
                    {
                        lock (DynamicResourcesTable)
                        {
                            bool isRegistered;

                            // The check and the add use separate short locks, but both run inside
                            // _localizationManagerLock, so another registration cannot add the
                            // same assembly between them.
                            lock (RegisteredAssemblies)
                            {
                                isRegistered = RegisteredAssemblies.Contains(assembly);
                            }

                            if (isRegistered == false)
                            {

                                lock (RegisteredAssemblies)
                                {
                                    RegisteredAssemblies.Add(assembly);
                                }

                                var asmRef = AssemblyManager.ReflectionCache.LoadAssembly(assembly);

                                // An assembly with no resource attributes leaves the method here
                                // while still recorded as registered, so no message is published
                                // and no trace line is written for it.
                                if (asmRef.ResourceLocalizedAttribute.Count() == 0) return;

                                foreach (var attr in asmRef.ResourceLocalizedAttribute)
                                {
                                    // Several attributes may share a ResourceID: the first one
                                    // creates the resource, and the later ones add their own
                                    // language values to it.
                                    DynamicResource dynamicResource = DynamicResourcesTable[attr.ResourceID];
                                    if (dynamicResource == null)
                                    {
                                        dynamicResource = new DynamicResource(attr.ResourceID);
                                        DynamicResourcesTable.Add(dynamicResource, false);
                                    }
                                    dynamicResource.Add((Language)attr.Language, attr.Value, attr.Policy, false);

                                    // Keeps each resource once in the list, so three attributes
                                    // for one ID in different languages produce a single
                                    // ResourceMessage.
                                    if (!newResources.Contains(dynamicResource))
                                    {
                                        newResources.Add(dynamicResource);
                                    }
                                }
                            }
                        }
                    }
                }

                // Published after every lock is released. For each resource the handler looks up
                // the token for the current language and either queues it for the worker or pushes
                // values to the models.
                foreach (var newResource in newResources)
                {
                    MessagingManager.Publish(new ResourceMessage(newResource, Operation.Processed));
                }

                string message = string.Format("{0} has been processed.", assembly.FullName);
                Tracer.Verbose("LocalizationManager.RegisterAssembly", message);
            }
        }

        /// <summary>
        /// Returns true only when this call is the first registration of the model's type. Later
        /// instances of the same type are still added to the models table, but their properties are
        /// not scanned again. At design time it returns true without registering anything.
        /// </summary>
        public static bool RegisterLocalizationModel(Object localizationModel)
        {
            bool result = false;

            if(IsDesignTime)
            {
                return true;
            }

            if (IsInitialized == false)
            {
                throw new InvalidOperationException("You can't register a localization model if the LocalizationManager isn't initialized.");
            }

            if (localizationModel != null)
            {
                var newResources = new List<DynamicResource>();

                lock (_localizationManagerLock)
                {
                    lock (AssemblyManager.ReflectionCache)
                    {
                        lock (DynamicResourcesTable)
                        {
                            lock (LocalizationModelsTable)
                            {
                                bool isRegistered;

                                lock (RegisteredLocalizationModels)
                                {
                                    // Registration is keyed by the runtime type, so two instances
                                    // of one class share the property-to-resource bindings made
                                    // for the first.
                                    isRegistered = RegisteredLocalizationModels.Contains(localizationModel.GetType());
                                }


                                if (isRegistered == false)
                                {
                                    lock (RegisteredLocalizationModels)
                                    {
                                        RegisteredLocalizationModels.Add(localizationModel.GetType());
                                    }

                                    TypeRef typeRef = AssemblyManager.ReflectionCache.LoadType(localizationModel.GetType());
                                    PropertyInfoRef[] propRefs = typeRef.GetProperties();

                                    foreach (var propertyReflectionInfo in propRefs)
                                    {
                                        var attributes = propertyReflectionInfo.GetAttributes<ILocalizationAttribute>();
                                        if (attributes.Length > 0)
                                        {
                                            // Per-property state: the shared resource ID, the
                                            // dynamic attributes waiting to be applied, and which
                                            // kind of attribute has been seen so far.
                                            string targetResourceID = null;
                                            var dynamicResourceQueue = new Queue<LocalizeDynamicallyAttribute>();
                                            // Null means no attribute seen yet, true means a
                                            // static attribute was accepted and false means
                                            // dynamic ones were. A property therefore carries
                                            // either exactly one static attribute or only dynamic
                                            // ones.
                                            bool? isStatic = null;
                                            foreach (ILocalizationAttribute localizationAttribute in attributes)
                                            {
                                                if (localizationAttribute is LocalizeAttribute)
                                                {
                                                    // A static attribute is rejected after any other
                                                    // attribute, and once one is accepted, the dynamic
                                                    // attributes that follow are rejected too.
                                                    if (isStatic != null)
                                                    {
                                                        throw new InvalidOperationException("Invalid operation occurs because of a wrong definition of the localization attribute. You can register only one static resources for each property");
                                                    }

                                                    var staticLocalizationAttribute = localizationAttribute as LocalizeAttribute;

                                                    // The static resource is built from the attribute's
                                                    // key and resource type and bound to the property;
                                                    // no ResourceMessage is published for it.
                                                    var staticResource = new StaticResource(staticLocalizationAttribute.Key, staticLocalizationAttribute.ResourceType);

                                                    StaticResourcesTable.Add(staticResource);
                                                    propertyReflectionInfo.Resource = staticResource;
                                                    isStatic = true;
                                                    continue; // Don't need to go futher. Static Resource is injected into the property.
                                                }

                                                if (localizationAttribute is LocalizeDynamicallyAttribute)
                                                {
                                                    if (isStatic == true)
                                                    {
                                                        throw new InvalidOperationException("Invalid operation occurs because of a wrong definition of the localization attribute .");
                                                    }

                                                    isStatic = false;

                                                    LocalizeDynamicallyAttribute dynamicLocalizationAttribute = localizationAttribute as LocalizeDynamicallyAttribute;

                                                    // A dynamic resource can have multiple different attribute but resourceID property is mandatory && should be same for the entire attributes.
                                                    if (string.IsNullOrEmpty(dynamicLocalizationAttribute.ResourceID) == false)
                                                    {
                                                        // A second non-empty ID must match the first. For
                                                        // example, attributes with ID "Title" and with no ID
                                                        // both feed "Title", but "Title" followed by
                                                        // "Header" throws.
                                                        if (string.IsNullOrEmpty(targetResourceID) == false
                                                            && targetResourceID.Equals(dynamicLocalizationAttribute.ResourceID) == false)
                                                        {
                                                            throw new InvalidOperationException("Invalid operation occurs because of a wrong definition of the localization attribute .");
                                                        }
                                                        targetResourceID = dynamicLocalizationAttribute.ResourceID;
                                                    }
                                                    dynamicResourceQueue.Enqueue(dynamicLocalizationAttribute);
                                                }
                                            }

                                            // The queue is drained only after every attribute has
                                            // been checked, so a ResourceID given on a later
                                            // attribute still applies to the earlier attributes
                                            // that had none.
                                            while (dynamicResourceQueue.Count != 0)
                                            {
                                                if (string.IsNullOrEmpty(targetResourceID))
                                                {
                                                    // Runs only on the first pass, when no attribute
                                                    // gave an ID, so all attributes of the property
                                                    // share one generated resource that no other
                                                    // property uses.
                                                    targetResourceID = Guid.NewGuid().ToString();
                                                }
                                                LocalizeDynamicallyAttribute dynamicLocalizationAttribute = dynamicResourceQueue.Dequeue();
                                                DynamicResource dynamicResource = DynamicResourcesTable[targetResourceID];
                                                if (dynamicResource == null)
                                                {
                                                    dynamicResource = new DynamicResource(targetResourceID);
                                                    DynamicResourcesTable.Add(dynamicResource, false);
                                                }
                                                // Every attribute rebinds the property to the same
                                                // resource, so the binding ends up pointing at the
                                                // resource with ID targetResourceID.
                                                propertyReflectionInfo.Resource = dynamicResource;
                                                // An attribute without both a language and a value
                                                // still binds the property but adds no text; that
                                                // value is left for the worker to produce.
                                                if (dynamicLocalizationAttribute.Language != null
                                                    && dynamicLocalizationAttribute.Value != null)
                                                {
                                                    dynamicResource.Add((Language)dynamicLocalizationAttribute.Language, dynamicLocalizationAttribute.Value, dynamicLocalizationAttribute.Policy, false);
                                                }
                                                if (!newResources.Contains(dynamicResource))
                                                {
                                                    newResources.Add(dynamicResource);
                                                }
                                            }
                                        }
                                    }

                                    result = true; // That's the first time this model is registered
                                }


                                // Runs for every instance, new type or not, so each model instance
                                // is added to the table that receives property values.
                                var localizationModelRef = new LocalizationModelRef(localizationModel);

                                LocalizationModelsTable.AddLocalizationModelRef(localizationModelRef);

                            }
                        }
                    }
                }

                foreach (var newResource in newResources)
                {
                    MessagingManager.Publish(new ResourceMessage(newResource, Operation.Processed));
                }

                // The handler answers this message by pushing property values to this instance
                // only.
                MessagingManager.Publish(new LocalizationModelMessage(localizationModel, Operation.Processed));
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null or empty ID and for an ID with no dynamic resource; the table
        /// lock is held only for the lookup.
        /// </summary>
        public static DynamicResourceDescription GetResourceDescription(String resourceID)
        {
            DynamicResourceDescription result = null;
            if (String.IsNullOrEmpty(resourceID) == false)
            {
                DynamicResource requestedDynamicResource = null;
                lock (DynamicResourcesTable)
                {
                    requestedDynamicResource = DynamicResourcesTable[resourceID];
                }

                if (requestedDynamicResource != null)
                {
                    result = new DynamicResourceDescription(requestedDynamicResource);
                }
            }
            return result;
        }

        /// <summary>
        /// Wires the worker's completion callback, starts the worker and subscribes to messages. It
        /// is called only from the static constructor.
        /// </summary>
        private static void InitializeTaskManager()
        {
            LocalizationWorker.OnLocalization += (DynamicResourceToken localizedToken) =>
            {
                if (localizedToken != null)
                {
                    lock (DynamicResourcesTable)
                    {
                        // The worker's result is written into the resource table first, so the
                        // property values published next can include the localized value.
                        DynamicResourcesTable.Update(localizedToken, false);
                    }

                    string currentLanguage;
                    // The language is read from the worker's queue, which
                    // MessagingManager_OnMessage updates on each LanguageMessage, under that
                    // queue's own lock.
                    lock (LocalizationWorker.TokensQueue)
                    {
                        currentLanguage = LocalizationWorker.TokensQueue.CurrentLanguage.Code;
                    }
                    // Results for other languages are stored but do not trigger a refresh; a
                    // result for the current language updates every registered model.
                    if (localizedToken.Language.Code.Equals(currentLanguage))
                    {
                        PublishAllPropertiesValue(localizedToken.ResourceID);
                    }
                }
            };


            LocalizationWorker.Start();

            // Detaching before attaching keeps the handler subscribed once, so each message is
            // handled a single time.
            MessagingManager.OnMessage -= MessagingManager_OnMessage;
            MessagingManager.OnMessage += MessagingManager_OnMessage;
        }

        /// <summary>
        /// Dispatches on the message type. A message can match several of the branches below, and
        /// each matching branch runs.
        /// </summary>
        private static void MessagingManager_OnMessage(object sender, MessageEventArgs e)
        {
            if (e.Message is LanguageMessage)
            {
                LanguageMessage languageMessage = e.Message as LanguageMessage;
                lock (LocalizationWorker.TokensQueue)
                {
                    // Retargeting the queue makes the worker's later results for the new language
                    // trigger model refreshes in the completion callback.
                    LocalizationWorker.TokensQueue.CurrentLanguage = languageMessage.Language;
                }

                PublishAllPropertiesValue();

                DynamicResource[] dynamicResources = null;
                lock (DynamicResourcesTable)
                {
                    // Each resource returned lacks a value in the new language; republishing it
                    // sends it through the ResourceMessage branch below, which queues its token
                    // for the worker.
                    dynamicResources = DynamicResourcesTable.GetAllUnlocalizedResource(CurrentLanguage);
                }

                if (dynamicResources.Length > 0)
                {
                    foreach (var resource in dynamicResources)
                    {
                        MessagingManager.Publish(new ResourceMessage(resource, Operation.Processed));
                    }
                }
            }

            if (e.Message is ResourceMessage)
            {
                ResourceMessage resourceMessage = e.Message as ResourceMessage;
                var dynamicResource = resourceMessage.Resource as DynamicResource;
                if (dynamicResource != null)
                {
                    // A message with no language of its own is resolved against the current
                    // language.
                    DynamicResourceToken resourceToken = dynamicResource.GetToken(resourceMessage.Language ?? CurrentLanguage);
                    if (resourceToken != null)
                    {
                        // No value yet in that language: the token is queued and the worker fills
                        // it in, after which the completion callback updates the table.
                        if (resourceToken.Value == null)
                        {
                            lock (LocalizationWorker.TokensQueue)
                            {
                                LocalizationWorker.TokensQueue.Enqueue(resourceToken);
                            }
                        }
                        else
                        {
                            // The token already has a value: it is marked invalid, any work
                            // pending on it is aborted and it is removed from the queue, then all
                            // models are sent values.
                            resourceToken.IsValide = false;
                            lock (LocalizationWorker)
                            {
                                LocalizationWorker.Abort(resourceToken);
                            }
                            lock (LocalizationWorker.TokensQueue)
                            {
                                LocalizationWorker.TokensQueue.Remove(resourceToken);
                            }

                            PublishAllPropertiesValue();

                        }
                    }
                }
            }

            if (e.Message is LocalizationModelMessage)
            {
                var localizationModelMessage = e.Message as LocalizationModelMessage;

                PublishAllPropertiesValue(localizationModelMessage.Instance);
            }
        }

        /// <summary>
        /// Sets the engine's localizing flag to true when at least one of the given tokens is in
        /// the current language; a null or empty array sets it to false.
        /// </summary>
        internal static void SetCurrentTokenLocalization(DynamicResourceToken[] dynamicResourceTokens)
        {
            bool isLocalizing = false;
            if (dynamicResourceTokens != null
                && dynamicResourceTokens.Length > 0)
            {
                // For example, with English current and tokens for French and English, one token
                // remains and the flag becomes true; with only French tokens it becomes false.
                DynamicResourceToken[] currentLanguageTokens = (from resourceToken in dynamicResourceTokens
                    where resourceToken.Language == CurrentLanguage
                    select resourceToken).ToArray();

                isLocalizing = currentLanguageTokens.Length > 0;
            }

            EngineInfo.SetIsLocalizing(isLocalizing);

        }

        /// <summary>
        /// Pushes values to every registered model instance while holding the models table lock.
        /// </summary>
        private static void PublishAllPropertiesValue()
        {
            lock (LocalizationModelsTable)
            {
                LocalizationModelsTable.PublishAllPropertiesValue();
            }
        }

        /// <summary>
        /// Wraps the single instance in a list so the table pushes values only to that instance.
        /// </summary>
        private static void PublishAllPropertiesValue(object localizationModel)
        {
            List<object> instances = new List<object>();
            instances.Add(localizationModel);
            lock (LocalizationModelsTable)
            {
                LocalizationModelsTable.PublishAllPropertiesValue(instances);
            }
        }

        private static void PublishAllPropertiesValue(string resourceID)
        {
            PublishAllPropertiesValue();
        }


    }
}
