public struct _SECURITY_ATTRIBUTES { }
public struct _GUID { }
public struct _EXCEPTION_POINTERS { }
public struct _RTL_CRITICAL_SECTION { }
public struct _WIN32_FIND_DATAW { }
