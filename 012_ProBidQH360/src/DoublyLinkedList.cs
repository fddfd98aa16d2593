/*
 * Stores values in a chain of ListNode objects linked in both directions, and keeps the head, the
 * tail and a running count. Adding at either end, clearing and removing update those three fields
 * under one lock. Positional lookups walk from whichever end is closer to the index. RemoveAt
 * passes the node found by GetNodeAt to RemoveNode, and GetRange uses the same positioning before
 * walking forward. Callers receive the nodes themselves, so they can pass them back to RemoveNode.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Pro.Common;


/// <summary>
/// 双向链表的实现类(All operations perform as could be expected
/// for a doubly-linked list.)
/// </summary>
/// <typeparam name="DataType">表示双向链表元素的类型</typeparam>
internal class DoublyLinkedList<DataType>
{
    /// <summary>
    /// 类的构造函数，创建一个双向链表。
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DoublyLinkedList()
    {
        // An empty list has both ends null and a count of zero, which is the state AddFirst and
        // AddLast test for.
        this.count = 0;
        this.headNode = null;
        this.tailNode = null;
    }
    
    /// <summary>
    /// The add and remove methods keep this in step with the linked nodes, and GetNodeAt and
    /// GetRange use it to choose which end to walk from.
    /// </summary>
    int count;
    ListNode<DataType> headNode;
    /// <summary>
    /// The lock target is a fresh object per list, so only AddFirst, AddLast, Clear and RemoveNode
    /// exclude each other; lookups and ranges take no lock and can observe a half-linked list while
    /// an add or removal runs.
    /// </summary>
    object objSyncRoot = MyTools.NewGuid();
    ListNode<DataType> tailNode;
    
    /// <summary>
    /// 在头节点之前添加双向链表节点。
    /// </summary>
    /// <param name="value">添加的链表节点的数据</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddFirst(DataType value)
    {
        // 加锁,防止异步操作时数据出错
        lock (objSyncRoot)
        {
            ListNode<DataType> newNode = new ListNode<DataType>(value);

            // If either test shows an empty list, the first value becomes both head and tail and
            // has no links.
            if (this.count == 0 || this.headNode == null)
            {
                this.headNode = newNode;
                this.tailNode = newNode;
            }
            else
            {
                // Links the old head and the new node to each other in both directions, and gives
                // the new node no predecessor before it becomes the head.
                this.headNode.InsertBefore(newNode);
                newNode.InsertAfter(this.headNode);
                newNode.InsertBefore(null);
                this.headNode = newNode;
            }

            this.count++;
        }
    }
    
    /// <summary>
    /// 在尾节点之后添加双向链表节点。
    /// </summary>
    /// <param name="value">添加的链表节点的数据</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddLast(DataType value)
    {
        // 加锁,防止异步操作时数据出错
        lock (objSyncRoot)
        {
            ListNode<DataType> newNode = new ListNode<DataType>(value);

            if (this.count == 0 || this.headNode == null)
            {
                this.headNode = newNode;
                this.tailNode = newNode;
            }
            else
            {
                // Mirrors AddFirst: the old tail and the new node point at each other, and the new
                // node gets no successor.
                this.tailNode.InsertAfter(newNode);
                newNode.InsertBefore(this.tailNode);
                newNode.InsertAfter(null);
                this.tailNode = newNode;
            }

            this.count++;
        }
    }
    
    /// <summary>
    /// 清空双向链表中存储的数据。
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Clear()
    {
        // 加锁,防止异步操作时数据出错
        lock (objSyncRoot)
        {
            ListNode<DataType> temp = this.headNode;
            // Resets each node's data to default while headNode advances along the chain, and
            // leaves the nodes' own links as they are.
            while (temp != null)
            {
                temp.SetData(default(DataType));
                temp = temp.GetNext();

                this.headNode = null;
                this.headNode = temp;
            }

            this.headNode = null;
            this.tailNode = null;
            this.count = 0;
        }
    }
    
    /// <summary>
    /// 返回指定索引处的双向链表节点。
    /// </summary>
    /// <param name="c">节点的索引</param>
    /// <returns>指定索引处的双向链表节点</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ListNode<DataType> GetNodeAt(int c)
    {
        ListNode<DataType> ret = null;

        // Walks from the nearer end. With a count of 10, index 3 takes three GetNext steps from
        // the head, and index 7 takes 10 - 8 = 2 GetPrevious steps from the tail.
        if (c < this.count / 2)
        {
            ret = this.headNode;

            for (int i = 0; i < c; i++)
            {
                // Hitting null before the steps run out means the chain is shorter than count, so
                // null is returned.
                if (ret == null)
                    return ret;

                ret = ret.GetNext();
            }
        }
        else
        {
            // On an empty list, index 0 lands here with a null tail, so null is returned.
            int ci = this.count - (c + 1);
            ret = this.tailNode;

            for (int i = 0; i < ci; i++)
            {
                if (ret == null)
                    return ret;

                ret = ret.GetPrevious();
            }
        }

        return ret;
    }
    
    /// <summary>
    /// 返回双向链表元素个数，表示双向链表的大小。
    /// </summary>
    /// <returns>双向链表元素个数</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetCount()
    {
        return this.count;
    }
    
    /// <summary>
    /// 返回双向链表头节点。
    /// </summary>
    /// <returns>双向链表头节点</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ListNode<DataType> GetHead()
    {
        return this.headNode;
    }
    
    /// <summary>
    /// 返回双向链表尾节点。
    /// </summary>
    /// <returns>双向链表尾节点</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ListNode<DataType> GetTail()
    {
        return this.tailNode;
    }
    
    /// <summary>
    /// 返回从指定索引 sIndex开始到指定索引 eIndex 的节点列表。
    /// </summary>
    /// <param name="sIndex">指定索引 sIndex</param>
    /// <param name="eIndex">指定索引 eIndex</param>
    /// <returns>从指定索引 sIndex开始到指定索引 eIndex 的节点列表</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<ListNode<DataType>> GetRange(int sIndex, int eIndex)
    {
        // 定义returns.
        List<ListNode<DataType>> ret = new List<ListNode<DataType>>();

        // Moves temp to node sIndex the same way GetNodeAt does, walking from the nearer end.
        ListNode<DataType> temp = null;

        // sIndex小于count/2时，从头节点开始查找。
        if (sIndex < this.count / 2)
        {
            // 定义temp节点并赋值。
            temp = this.headNode;
            for (int i = 0; i < sIndex; i++)
            {
                // 如果temp值等于NULL，则返回节点列表ret。
                if (temp == null)
                    return ret;

                temp = temp.GetNext();
            }
        }
        else
        {
            // sIndex1 表示从尾节点向前移动的步数。
            int sIndex1 = this.count - (sIndex + 1);

            temp = this.tailNode;

            for (int i = 0; i < sIndex1; i++)
            {
                if (temp == null)
                    return ret;

                temp = temp.GetPrevious();
            }
        }

        // Collects nodes sIndex through eIndex inclusive, walking forward and stopping early at
        // the end of the chain. With a count of 10, sIndex 6 and eIndex 8, it returns three nodes,
        // and an eIndex below sIndex gives an empty list.
        for (int i = sIndex; i <= eIndex; i++)
        {
            if (temp == null)
                return ret;

            ret.Add(temp);
            temp = temp.GetNext();
        }

        return ret;
    }
    
    /// <summary>
    /// 移除指定双向链表节点。
    /// </summary>
    /// <param name="node">指定双向链表节点</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveNode(ListNode<DataType> node)
    {
        // 如果节点不为null，则进行删除。
        lock (objSyncRoot)
        if (node != null)
        {
            // BEGIN 操作节点。
            if (node.GetPrevious() == null || node == this.headNode)
            {
                // Removing the head makes its successor the new head; otherwise the predecessor's
                // forward link skips over the node.
                this.headNode = node.GetNext();
            }
            else
            {
                node.GetPrevious().InsertAfter(node.GetNext());
            }

            // On the tail side, the predecessor becomes the tail, or else the successor's back
            // link skips the node; the removed node keeps its own links.
            if (node.GetNext() == null || node == this.tailNode)
            {
                this.tailNode = node.GetPrevious();
            }
            else
            {
                node.GetNext().InsertBefore(node.GetPrevious());
            }
            // END

            // 释放node节点，GC回收处理。
            node = null;

            // The count drops by one for any non-null node passed in, so the node must come from
            // this list.
            this.count--;
        }
    }
    
    /// <summary>
    /// 移除指定索引值 所在的节点 。
    /// </summary>
    /// <param name="index">指定索引值</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveAt(int index)
    {
        // The index lookup runs outside the lock and RemoveNode takes the lock afterwards, so
        // finding and removing are two separate steps.
        ListNode<DataType> temp = this.GetNodeAt(index);

        if (temp != null)
        {
            this.RemoveNode(temp);
        }
    }
}
