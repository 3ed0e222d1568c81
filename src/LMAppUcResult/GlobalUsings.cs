// The view models written without using directives (UcDuringViewModel, UcDuringListViewModel,
// UcMatchProgressCardFormatItemViewModel) name these namespaces and aliases.
global using log4net;
global using LMAppDialog.Extentions;
global using LMAppModels.Extentions;
global using LMAppModels.Methods;
global using LMAppModels.Models;
global using LMAppModels.Models.Database;
global using LMAppModels.Syncs;
global using MyLog4Net.Extentions;
global using Prism.Commands;
global using Prism.Dialogs;
global using Prism.Ioc;
global using Prism.Mvvm;
global using SpeakCtrl.Extentions;
global using Unity;
global using ModelsAppSettings = LMAppModels.Models.AppSettings;
global using SQLite = System.Data.SQLite;
// Not the whole SpeakCtrl.Models namespace: its SpeakType would clash with SpeakCtrlRpcService.SpeakType.
global using ISpeakCtrlSetting = SpeakCtrl.Models.ISpeakCtrlSetting;
global using SpeakWordType = SpeakCtrl.Models.SpeakWordType;
// System.Runtime.CompilerServices (imported by two view models) also has a DependencyAttribute.
global using DependencyAttribute = Unity.DependencyAttribute;
