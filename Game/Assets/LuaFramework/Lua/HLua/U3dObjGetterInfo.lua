-- U3dObjGetterInfo: the metatable that marks a spec table { name = path, tp = type name, idx = n } which
-- ElvoLix.ToU3dHook.HookerFuncs.TransUOItoObj replaces by the Unity object it names.
U3dObjGetterInfo = {}
U3dObjGetterInfo.__index = U3dObjGetterInfo

function U3dObjGetterInfo.New(name, tp, idx)
    return setmetatable({ name = name, tp = tp, idx = idx or -1 }, U3dObjGetterInfo)
end

return U3dObjGetterInfo
