/*
 * Keeps recent certificates in a bounded first-in-first-out queue per certificate type and hands
 * them out by a fixed priority of types. Enqueue drops the oldest entries of that type until there
 * is room under the limit from DefineValue, then appends the new one. Dequeue and Count look only
 * at the types in _orderList, which holds just BIGWIN, so certificates of other types are stored
 * but never returned or counted.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Project.Definition;
using Game.Project.Data;

namespace Game.Project.Manager
{
    /// <summary>
    /// 管理證書及對應的數量
    /// </summary>
    public class CertificateManager:SingletonBase<CertificateManager>
    {
        /// <summary>
        /// Certificate type mapped to its queue. A queue is created the first time its type is
        /// enqueued.
        /// </summary>
        Dictionary<int, Queue<CertificateData>> _dict;
        /// <summary>
        /// Priority order for Dequeue: earlier types are emptied first.
        /// </summary>
        List<int> _orderList;

        public CertificateManager()
            : base()
        {
            _dict = new Dictionary<int,Queue<CertificateData>>();
            _orderList = new List<int> { (int)Define.CERTIFICATE_TYPE.BIGWIN };
        }

        public void Enqueue(CertificateData certificate)
        {
            if (!_dict.ContainsKey(certificate.Type))
            {
                _dict[certificate.Type] = new Queue<CertificateData>();
            }

            // With a limit of 3 and three queued, one oldest entry is dropped and the new one
            // added, leaving 3.
            while (_dict[certificate.Type].Count >= DefineValue.Instance.GetCertificateCountLimit())
            {
                _dict[certificate.Type].Dequeue();
            }

            _dict[certificate.Type].Enqueue(certificate);
        }

        public CertificateData Dequeue()
        {
            for (int i = 0; i < _orderList.Count; ++i)
            {
                if (!_dict.ContainsKey(_orderList[i]))
                {
                    continue;
                }
                if (_dict[_orderList[i]].Count > 0)
                {
                    // Returns the oldest certificate of the first type in priority order that has
                    // any.
                    return _dict[_orderList[i]].Dequeue();
                }
            }

            // Null when every listed type is absent or empty.
            return null;
        }

        public int Count()
        {
            int count = 0;
            for (int i = 0; i < _orderList.Count; ++i)
            {
                if (!_dict.ContainsKey(_orderList[i]))
                {
                    continue;
                }

                count += _dict[_orderList[i]].Count;
            }

            return count;
        }

        public void Clear()
        {
            // Empties all queues but keeps _orderList.
            _dict.Clear();
        }
    }
}
