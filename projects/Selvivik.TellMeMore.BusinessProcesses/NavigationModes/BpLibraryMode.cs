/*
 * Opens library sections for a pupil and warms glossary content, all through one shared instance
 * that holds no fields of its own. Glossary caching takes each language of a discipline, resolves
 * that language's glossary activity, and preloads it. Each Start method builds a library
 * navigation object for one activity type and the discipline, then returns its context cast to the
 * library context type. A context of any other type makes the cast throw.
 */
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;
using System.Security.Permissions;
using System.Collections.ObjectModel;
using Selvivik.Tracing;
using Selvivik.TellMeMore.BusinessExceptions;
using System;
using Selvivik.TellMeMore.ContentAccess;
namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes{public class BpLibraryMode{public static BpLibraryMode Instance{get{return
Singleton<BpLibraryMode>.Instance;}}private BpLibraryMode(){}public void StartGlossaryCaching(SelvivikId disciplineId){Collection<string>
languages=BoDiscipline.GetLanguagesForDiscipline(disciplineId);foreach(String language in languages){SelvivikId glossaryActivityId=ContentReaderFactory.GetGlossaryActivityId(language);
// Preloading runs once per language, so a discipline with two languages preloads two glossaries,
// and an empty language list preloads none. Each Start method after this demands the Pupil role. A
// caller without that role gets a security exception before any navigation object is built.
GlossaryAccess.PreLoad(glossaryActivityId);}}[PrincipalPermission(SecurityAction.Demand,Role="Pupil")]public NavigationContextLibrary
 StartGrammarExplanations(SelvivikId userId,SelvivikId disciplineId){return(NavigationContextLibrary)
new BoNavigationLibrary(userId,Selvivik.TellMeMore.Types.ActivityType.GrammarExplanation,disciplineId).Context;}[PrincipalPermission(SecurityAction.Demand,
 Role="Pupil")]public NavigationContextLibrary StartConjugatedVerbs(SelvivikId userId,SelvivikId disciplineId){return(NavigationContextLibrary
)new BoNavigationLibrary(userId,Selvivik.TellMeMore.Types.ActivityType.ConjugatedVerbs,disciplineId).Context;}[PrincipalPermission(SecurityAction.Demand,
 Role="Pupil")]public NavigationContextLibrary StartGlossary(SelvivikId userId,SelvivikId disciplineId){return(NavigationContextLibrary
)new BoNavigationLibrary(userId,Selvivik.TellMeMore.Types.ActivityType.Glossary,disciplineId).Context;}[PrincipalPermission(SecurityAction.Demand,
 Role="Pupil")]public NavigationContextLibrary StartCulturalCards(SelvivikId userId,SelvivikId disciplineId){return(NavigationContextLibrary
)new BoNavigationLibrary(userId,Selvivik.TellMeMore.Types.ActivityType.CulturalCards,disciplineId).Context;}[PrincipalPermission(SecurityAction.Demand,
 Role="Pupil")]public NavigationContextLibrary StartMaps(SelvivikId userId,SelvivikId disciplineId){return(NavigationContextLibrary)new
 BoNavigationLibrary(userId,Selvivik.TellMeMore.Types.ActivityType.Maps,disciplineId).Context;}}}
