/*
 * Grid pathfinder over 4-connected cells, with a step cost of 1 and a Manhattan-distance
 * heuristic, that returns the steps from just after the start up to the goal. The cells live in a
 * fixed width-by-height array built once. setStatus marks blocked cells, and that mark survives
 * clear, while every other per-search field is reset at the start of each search. search seeds the
 * start cell; openNode closes a cell, opens its untouched neighbours through calcCost, then pops
 * the next cell via findLowest from a binary tree ordered by score. When a neighbour is the goal,
 * the parent chain is walked back and reversed into the caller's list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
namespace app {
public class AStar {
    /// <summary>
    /// One grid cell; parent links lead back toward the start, while top, left and right link it
    /// into the open-list tree.
    /// </summary>
    class Node {
        public enum Status : int
        {
            None = 0,
            Opend,
            Closed,
            Disabled,
        }
        /// <summary>
        /// None means untouched this search, Opend means waiting in the tree, Closed means
        /// expanded; Disabled marks a blocked cell and is kept by clear.
        /// </summary>
        public Status status { get; set; } = Status.None;
        public Node parent{ get; set; }
        public int x{ get; set; }
        public int y{ get; set; }
        public int cost{ get; set; }
        public int costH{ get; set; }
        /// <summary>
        /// cost counts steps from the start and costH is the Manhattan distance to the goal, so
        /// score is the estimated total path length.
        /// </summary>
        public int score{
            get{
                return cost + costH;
            }
        }
        public Node top { get; set; }
        public Node left { get; set; }
        public Node right { get; set; }
    }
    Node[,] nodes {
        get;
        set;
    } = null;
    int maxX { get; set; }
    int maxY{ get; set; }
    int gX { get; set; }
    int gY{ get; set; }
    /// <summary>
    /// Root of the open-list tree; its leftmost node has the lowest score.
    /// </summary>
    Node treeTop{ get; set; }
    Node goal{ get; set; }
    int count{ get; set; }
    public AStar ( int width, int height) {
        nodes = new Node[width,height];
        for(int i = 0;i < width;i++){
            for(int j = 0;j < height;j++){
                Node node = new Node();
                node.x = i;
                node.y = j;
                nodes [i, j] = node;
            }
        }
        this.maxX = width;
        this.maxY = height;
    }
    /// <summary>
    /// Only the start is range-checked; an off-grid start or a null list returns false before the
    /// list is touched.
    /// </summary>
    public bool search(List<Vector2Int> list,int sX,int sY,int eX,int eY){
        if(sX >= nodes.GetLength(0)){
            return false;
        }
        if(sY >= nodes.GetLength(1)){
            return false;
        }
        if(sX < 0){
            return false;
        }
        if(sY < 0){
            return false;
        }
        if(list == null){
            return false;
        }
        list.Clear();
        // The list then holds just the start cell while the result is false, so callers must look
        // at the list to tell this case from failure.
        if(sX == eX && sY == eY){
            list.Add(new Vector2Int(sX,sY));
            return false;
        }
        clear ();
        gX = eX;
        gY = eY;
        Node node = nodes [sX, sY];
        node.cost = 0;
        node.costH = Mathf.Abs(sX - eX) + Mathf.Abs(sY - eY);
        if (openNode (node)) {
            int count=0;
            //再帰回数
            for(Node n = goal;n != null;n = n.parent){
                // The start cell has no parent and is left out: for start (0,0) and goal (2,0) on
                // an open grid the chain is (2,0),(1,0),(0,0), giving [(1,0),(2,0)] after Reverse.
                if (n.parent != null) {
                    list.Add(new Vector2Int(n.x,n.y));
                }
                count++;
                //安全装置
                if(count > 1024){
                    // Past 1024 links the search logs and returns false, leaving the entries
                    // gathered so far in the list.
                    Debug.LogError ("recursives"+sX+";"+sY+";"+eX+";"+eY);
                    return false;
                }
            }
            if (list.Count == 0) {
                return false;
            }
            list.Reverse ();
            return true;
        }
        // No path: the goal is walled off or the start cell is disabled.
        return false;
    }
    /// <summary>
    /// Expands one cell; returns true as soon as a neighbour is the goal, false on a null or
    /// disabled cell.
    /// </summary>
    bool openNode(Node node){
        if (node == null) {
            return false;
        }
        if (node.status == Node.Status.Disabled) {
            Debug.LogWarning ("開かれていないノードが開かれようとしました\n敵がめり込んでいないか確認してください");
            return false;
        }
        // Closed before its neighbours are visited, so calcCost never reopens this cell.
        node.status = Node.Status.Closed;
        int cost = node.cost + 1;
        // Neighbours are tried up (y-1), right, down (y+1), left; the first one that is the goal
        // ends the search.
        if (calcCost (node.x, node.y - 1, cost, node)) {
            return true;
        }
        if (calcCost (node.x + 1, node.y, cost, node)) {
            return true;
        }
        if (calcCost (node.x, node.y + 1, cost, node)) {
            return true;
        }
        if (calcCost (node.x - 1, node.y, cost, node)) {
            return true;
        }
        //最下のリストを取得
        Node n=findLowest();
        // An empty tree makes findLowest return null, which the null check turns into false; each
        // expansion adds one call level.
        return openNode(n);
    }
    /// <summary>
    /// Appends the tree's coordinates to str, visiting the right subtree before the left, marked
    /// with &gt;&gt; and &lt;&lt;.
    /// </summary>
    void debugDrawTree(Node node,ref string str){
        if (node != null) {
            str += "(" + node.x + "," + node.y + ")";
            if (node.right != null) {
                str += ">>";
                debugDrawTree (node.right,ref str);
            }
            if (node.left != null) {
                str += "<<";
                debugDrawTree (node.left,ref str);
            }
        }
    }
    /// <summary>
    /// Removes and returns the leftmost node; it has no left child, so its right subtree, if any,
    /// takes its place under its tree parent or as the new root.
    /// </summary>
    Node findLowest(){
        if (treeTop == null) {
            return null;
        }
        Node node = treeTop;
        //とりあえずコストが小さいモノを取得
        for(;node.left != null;node = node.left){
        }
        if (node.right != null) {
            //当該ノードがツリートップじゃない
            if (node.top != null) {
                //上のノードが右と接続
                node.top.left = node.right;
                //右ノードを上と接続
                node.right.top = node.top;
            } else {
                //ツリートップに
                this.treeTop = node.right;
                //右ノードのツリーを削除
                node.right.top = null;
            }
        } else {
            if (node.top != null) {
                //Nullに
                node.top.left = null;
            }else{
                treeTop = null;
            }
        }
        return node;
    }
    /// <summary>
    /// Returns true only when (x,y) is the goal, after setting goal and its parent; otherwise it
    /// opens an in-range untouched cell and inserts it into the tree, returning false.
    /// </summary>
    bool calcCost(int x,int y,int cost,Node parent){
        // This check runs before the bounds and status checks, so the goal is matched whatever its
        // status.
        if(x == gX && y == gY){
            goal = nodes[x,y] ;
            goal.parent = parent;
            return true;
        }
        if(x < 0){
            return false;
        }
        if(y < 0){
            return false;
        }
        if(x >= maxX){
            return false;
        }
        if(y >= maxY){
            return false;
        }
        Node node = nodes[x,y];
        // Cells already opened keep their first cost and parent.
        if(node.status != Node.Status.None){
            return false;
        }
        node.cost = cost;
        node.costH = Mathf.Abs(x - gX) + Mathf.Abs(y - gY);
        node.status = Node.Status.Opend;
        node.parent = parent;
        pushOpenNode (node);
        return false;
    }
    void pushOpenNode(Node node){
        if (treeTop == null) {
            treeTop = node;
            return;
        }
        pushOpenNodeCore(treeTop,node);
    }
    void pushOpenNodeCore(Node target,Node node){
        // A lower score, or an equal score with a cost no larger than the target's, goes left, so
        // the leftmost node has the lowest score and, among ties, the lowest cost.
        if (target.score == node.score) {
            //スコアが等しくて、
            if (target.cost == node.cost || target.cost > node.cost) {
                //コストが小さい奴は左
                if (target.left == null) {
                    target.left = node;
                    node.top = target;
                } else {
                    pushOpenNodeCore (target.left, node);
                }
            } else {
                if (target.right == null) {
                    target.right = node;
                    node.top = target;
                } else {
                    pushOpenNodeCore (target.right, node);
                }
            }
        } else {
            if (target.score > node.score) {
                //ターゲットのスコアが大きかったら
                if (target.left == null) {
                    target.left = node;
                    node.top = target;
                } else {
                    pushOpenNodeCore (target.left, node);
                }
            } else {
                if (target.right == null) {
                    target.right = node;
                    node.top = target;
                } else {
                    pushOpenNodeCore (target.right, node);
                }
            }
        }
    }
    //起動するかのステータスの登録。
    public void setStatus(int x,int y,bool isDisabled){
        // Passing false resets the cell to None, also dropping any per-search state; x and y must
        // be inside the grid.
        nodes [x, y].status = isDisabled ? Node.Status.Disabled : Node.Status.None;
    }
    /// <summary>
    /// Resets every non-disabled cell to None and unlinks all parent and tree pointers, emptying
    /// the open tree before a new search.
    /// </summary>
    public void clear(){
        this.treeTop = null;
        this.count = 0;
        for(int i = 0;i < maxX;i ++){
            for(int j = 0;j < maxY;j++){
                Node node = nodes [i, j];
                //起動しない設定
                if (node.status != Node.Status.Disabled) {
                    node.status = Node.Status.None;
                }
                node.parent = null;
                node.top = null;
                node.left = null;
                node.right = null;
            }
        }
    }
}
}
