// The modality's performer and procedure schedules: each tab's table, with add, edit, delete,
// export and import as the view's permission variables allow.
var modalitySchedule = (function () {
    var modalityId = document.getElementById('modalityId').value;
    var days = ['Sunday', 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday'];
    var tabs = [
        {
            kind: 'performer', nameTitle: 'Performer', name: function (row) { return row.performerName; },
            view: hasPerformerViewPermission, edit: hasPerformerEditPermission, remove: hasPerformerDeletePermission
        },
        {
            kind: 'procedure', nameTitle: 'Service', name: function (row) { return row.serviceName; },
            view: hasProcedureViewPermission, edit: hasProcedureEditPermission, remove: hasProcedureDeletePermission
        }
    ];

    function capitalized(kind) {
        return kind.charAt(0).toUpperCase() + kind.slice(1);
    }

    function api(tab) {
        return '/api/app/modality-' + tab.kind + '-schedule';
    }

    function openDialog(tab, id) {
        masterData.openDialog('/ModalitySchedule/' + capitalized(tab.kind) + 'Modal?' + masterData.query({ modalityId: modalityId, id: id }));
    }

    function actions(tab, row) {
        var cell = document.createElement('span');
        if (tab.edit) {
            cell.appendChild(masterData.button('Edit', function () { openDialog(tab, row.id); }));
        }
        if (tab.remove) {
            cell.appendChild(masterData.button('Delete', function () {
                if (confirm('Delete?')) {
                    masterData.api(api(tab) + '/' + row.id, 'DELETE').then(function () { load(tab); });
                }
            }));
        }
        return cell;
    }

    function load(tab) {
        if (!tab.view) {
            return;
        }
        masterData.api(api(tab) + '?' + masterData.query({ modalityId: modalityId, maxResultCount: 1000 })).then(function (result) {
            masterData.fillTable(document.getElementById(tab.kind + 'ScheduleTable'), [
                { title: tab.nameTitle, render: tab.name },
                { title: 'Day', render: function (row) { return days[row.day]; } },
                { title: 'Start', render: function (row) { return row.start.substring(0, 5); } },
                { title: 'End', render: function (row) { return row.end.substring(0, 5); } },
                { title: 'Capacity', render: function (row) { return row.maxCapacityPerDay; } },
                { title: '', render: function (row) { return actions(tab, row); } }
            ], result.items);
        });
    }

    function on(id, handler) {
        var element = document.getElementById(id);
        if (element) {
            element.addEventListener('click', handler);
        }
    }

    tabs.forEach(function (tab) {
        var name = capitalized(tab.kind) + 'Schedule';
        on('add' + name, function () { openDialog(tab); });
        on('export' + name, function () {
            window.location = api(tab) + '/export?' + masterData.query({ modalityId: modalityId });
        });
        on('import' + name, function () {
            masterData.openDialog('/ModalitySchedule/' + capitalized(tab.kind) + 'Upload?' + masterData.query({ modalityId: modalityId }), function (response) {
                if (response.status === 202) {
                    response.json().then(function (accepted) { alert(accepted.message.value); });
                    setTimeout(function () { load(tab); }, 2000);
                } else if (response.redirected) {
                    location.reload(); // the upload was refused; the page shows why
                } else {
                    load(tab);
                }
            });
        });
        load(tab);
    });
    document.addEventListener('masterData.saved', function () { tabs.forEach(load); });

    // Binds a schedule dialog's Save to the API, with the field and the select that name its subject.
    function bindDialog(kind, field, selectId) {
        var form = document.getElementById(kind + 'ScheduleForm');
        form.querySelector('#save').addEventListener('click', function () {
            var record = {
                modalityId: form.querySelector('#modalityId').value,
                day: Number(form.querySelector('#day').value),
                start: form.querySelector('#start').value,
                end: form.querySelector('#end').value,
                maxCapacityPerDay: Number(form.querySelector('#maxCapacityPerDay').value)
            };
            record[field] = form.querySelector('#' + selectId).value;
            masterData.saveDialog(form, '/api/app/modality-' + kind + '-schedule', record);
        });
    }

    return { bindDialog: bindDialog };
})();
