/*
 * Response shapes for withdrawal history in paged form. content holds the records, and the other
 * fields carry the page number, size, totals, first and last flags and sort info as returned.
 */
using System.Collections.Generic;

[System.Serializable]
public class ContentItem
{
    public int id;
    public string withdrawId;
    public string userId;
    /// <summary>
    /// state is the integer code that WithdrawRecord maps to the in-progress, success or failure
    /// labels.
    /// </summary>
    public int state;
    public double amount;
    public int withdrawType;
    public string createTime;
    public string updateTime;
    public string subMsg;
    public string appId;
}

[System.Serializable]
public class Sort
{
    public string sorted;
    public string unsorted;
}

[System.Serializable]
public class Pageable
{
    public Sort sort;
    public int pageSize;
    public int pageNumber;
    public int offset;
    public string unpaged;
    public string paged;
}

[System.Serializable]
public class WithdrawRecordData
{
    public List<ContentItem> content;
    public Pageable pageable;
    public string last;
    public int totalPages;
    public int totalElements;
    public Sort sort;
    public string first;
    public int numberOfElements;
    public int size;
    public int number;
}

[System.Serializable]
public class WithdrawRecordRoot
{
    public int code;
    public string message;
    public WithdrawRecordData data;
}
