// Namespaces of EduUtils that the scripts import but take nothing from.
namespace EduUtils.Data { }
namespace EduUtils.TextUtil { }
namespace EduUtils.UI { }
namespace EduUtils.Graphics { }
