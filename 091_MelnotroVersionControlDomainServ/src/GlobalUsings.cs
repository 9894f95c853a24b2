// Names the domain services take from the version control contracts and the host's VCS
// interfaces (the DXP namespace has types of the same names).
global using NotificationType = Melnotro.VersionControl.Contracts.Enumerations.Notification.NotificationType;
global using VcsNotification = Melnotro.VersionControl.Contracts.Models.Notification.VcsNotification;
global using TCreateKind = RT_VcsInterfaces.TCreateKind;
global using TVcsCommand = RT_VcsInterfaces.TVcsCommand;
global using TVCSStatus = RT_VcsInterfaces.TVCSStatus;
global using TVCSStatusSet = RT_VcsInterfaces.TVCSStatusSet;
