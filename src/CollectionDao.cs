/*
 * Reads collection definitions from mst_collection left-joined with their progress rows in
 * tbl_collection, and writes progress back with replace statements. ReleaseCollection inserts a
 * fresh progress row and reloads the cache.
 */
using UnityEngine;
using System;
using Cross;

public class CollectionDao : DatabaseAccessObject<CollectionDto>
{
    public CollectionDao(DatabaseController databaseController) : base (databaseController)
    {
        
    }

    public override void LoadDatabaseAccessParameter(out string sql, out object[] element)
    {
        // The aliases master_id and table_id keep the two id columns apart for
        // CollectionDto.Transfer; the left join keeps definitions without progress.
        sql = @"select 
                    t1.id as master_id,
                    t1.type,
                    t1.value,
                    t2.id as table_id,
                    t2.collection_id,
                    t2.clear,
                    t2.now,
                    t2.update_datetime,
                    t2.insert_datetime
                from mst_collection as t1
                left outer join tbl_collection as t2
                on t1.id = t2.collection_id;";

		element = null;
    }

    public override void UpdateDatabaseAccessParameter(out string sql, out object[] element, CollectionDto dto)
    {
        sql = null;
		element = null;

        // With a missing dto or part, sql stays null and nothing is written.
        if(dto == null || dto.table == null || dto.master == null) return;

        sql = @" replace into tbl_collection(id, collection_id, clear, now, update_datetime, insert_datetime) 
				 values (?, ?, ?, ?, ?, ?) 
	             ; ";

        // The caller's dto is stamped with the new update time before its values are collected.
        dto.table.UpdateDatetime = DateTime.Now;

		element = new object [] {dto.table.Id,
				dto.table.CollectionId,
				dto.table.Clear,
                dto.table.Now,
                dto.table.UpdateDatetime,
                dto.table.InsertDatetime};
    }

    public void ReleaseCollection(int id, int collectionId)
    {
        string sql = @" replace into tbl_collection(id, collection_id, clear, now, update_datetime, insert_datetime) 
				 values (?, ?, ?, ?, ?, ?) 
	             ; ";
        // Starts progress at clear 0 and now 0. Replace overwrites any existing row with the same
        // id, and Load refreshes the cached list.
        databaseController.Execute(sql, new object[]{id, collectionId, 0, 0, DateTime.Now, DateTime.Now});
        Load();
    }
}
