/*
 * Controller component attached to each instantiated fx object. It keeps the FxAsset passed at
 * initiation and unloads it on destroy, so the fx's asset reference lasts as long as the object.
 * Cloning builds a separate FxAsset and object through FxBuilder, and the hardpoint methods parent
 * the object to or from a Hardpoint transform.
 */
using System;
using UnityEngine;
using Game.Core.Common;

namespace Game.Core.Fx {
public sealed class FxCtrl : CtrlBase, IHardpointAttachable {

    // Instace members ========================================================

    // 引入的 asset 相關。
    private FxAsset _fxAsset;

    // constructor and override ###

    public FxCtrl() {
    }

    // static member ##########################################################

    // 用來製作此 ctrl 的 name。
    private static string _ctrlName = typeof(FxCtrl).Name;

    // properties #############################################################

    public string FxName {
        get {
            return _fxAsset.FxName;
        }
    }

    // Instance methods ========================================================

    // Override methods ########################################################
    protected override void OnCtrlInitiate(params object[] args) {
        // 傳入唯一參數。
        _fxAsset = (FxAsset)args[0];
    }

    protected override void OnCtrlDestroy() {
        // Destroy 時，把 _fxAsset 也解除掉。
        _fxAsset.Unload();
        _fxAsset = null;
    }
        
    protected override CtrlBase OnCtrlClone() {
        FxCtrl fxClone = null;
        FxAsset fxAssetClone = null;
        try {
            // Clone 的實現，產生出 fxAsset 的複製品。
            fxAssetClone = _fxAsset.Clone();
            // 使用此複製品建立一個新的 fx，並 return 之。
            fxClone = FxBuilder.BuildFromFxAsset(fxAssetClone);
        }
        catch (Exception e) {
            // If the build fails, the clone's own asset reference is released before rethrowing.
            if (fxAssetClone != null) {
                fxAssetClone.Unload();
            }
            throw e;
        }
        return fxClone;
    }
        
    // 重新命名以 make debug 資訊更易讀。
    protected override string ToCtrlName() {
        return string.Format(
            "{0}({1})", _ctrlName, this.FxName
          );
    }

    // public methods ##########################################################
    public void AttachToHp(Hardpoint hp) {
        if (hp == null) {
            return;
        }

        this.transform.parent      = hp.Hp;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        // The local pose is reset before the calibration rotation, so the angle applies relative
        // to the hardpoint's axes rather than stacking on the old pose.
        this.transform.Rotate(hp.AngleToCalibrate);
    }

    public void DetachFromHp(Hardpoint hp) {
        if (hp == null) {
            return;
        }

        if (this.transform.parent == null) {
            return;
        }

        // Instance ids are compared so the object detaches only from the exact hardpoint it is
        // parented to; any other parent is left in place.
        if (this.transform.parent.GetInstanceID()
            != hp.Hp.GetInstanceID()) {
            return;
        }

        this.transform.parent      = null;
    }

    public void DetachFromAnyHp() {
        if (this.transform.parent == null) {
            return;
        }
        this.transform.parent      = null;
    }
}
}
