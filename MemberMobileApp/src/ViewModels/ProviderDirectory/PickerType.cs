/*
 * Names six kinds of picker for the provider directory view models.
 */
namespace MemberMobileApp.ViewModels.ProviderDirectory
{
    internal enum PickerType { 
							   ProviderType, 
							   County, 
							   Language, 
							   Specialty, 
							   Plan, 
							   Distance 
							}
}
