// Namespaces the generated state machines and the wrappers import, of parts that are not in this
// code base and of which no type is used.
namespace SmTclFileNETProxy { }
namespace Ai { }
namespace LIBase { }
namespace PObjects { }
namespace LogistikInterface.Model.DatagramObjects { }
namespace LogistikInterface.Utility { }
namespace LogistikInterface.LogiComponents { }
namespace LogistikInterface.Userlogfile { }
namespace LogistikInterface.PLibrary { }
namespace LogistikInterface.Control { }
namespace LogistikInterface.Log { }
namespace LogistikInterface.Statemachines.Statemachines.Submachines.Submachines_SM_TransportControl { }
namespace LogistikInterface.Statemachines.Statemachines.Submachines.Submachines_SM_OrderControl { }
