// Helpers the module's page scripts share: calling the HTTP API, filling a table, and loading a
// dialog page into the current page and submitting its form.
var masterData = (function () {
    function api(url, method, body) {
        return fetch(url, {
            method: method || 'GET',
            credentials: 'same-origin',
            headers: body === undefined ? {} : { 'Content-Type': 'application/json' },
            body: body === undefined ? undefined : JSON.stringify(body)
        }).then(function (response) {
            if (!response.ok) {
                throw new Error(response.status + ' ' + response.statusText);
            }
            return response.text().then(function (text) { return text ? JSON.parse(text) : null; });
        });
    }

    function query(values) {
        var parts = [];
        Object.keys(values).forEach(function (key) {
            if (values[key] !== undefined && values[key] !== null && values[key] !== '') {
                parts.push(encodeURIComponent(key) + '=' + encodeURIComponent(values[key]));
            }
        });
        return parts.join('&');
    }

    // columns: [{ title, render(row) }]; render returns text or a DOM node.
    function fillTable(table, columns, rows) {
        table.innerHTML = '';
        var head = table.createTHead().insertRow();
        columns.forEach(function (column) {
            var th = document.createElement('th');
            th.textContent = column.title;
            head.appendChild(th);
        });
        var body = table.createTBody();
        rows.forEach(function (row) {
            var tr = body.insertRow();
            columns.forEach(function (column) {
                var value = column.render(row);
                var cell = tr.insertCell();
                if (value instanceof Node) {
                    cell.appendChild(value);
                } else {
                    cell.textContent = value === undefined || value === null ? '' : value;
                }
            });
        });
    }

    function button(text, onClick) {
        var element = document.createElement('button');
        element.type = 'button';
        element.className = 'btn btn-link';
        element.textContent = text;
        element.addEventListener('click', onClick);
        return element;
    }

    function closeDialog(container) {
        container.remove();
    }

    // Loads the page at url into the current page and shows its .modal; a submitted form is posted
    // to its action and, when the answer is a success, the dialog closes and onSaved runs.
    function openDialog(url, onSaved) {
        return fetch(url, { credentials: 'same-origin' }).then(function (response) {
            return response.text();
        }).then(function (html) {
            var container = document.createElement('div');
            container.className = 'md-dialog';
            container.innerHTML = html;
            document.body.appendChild(container);
            container.querySelectorAll('script').forEach(function (old) {
                var script = document.createElement('script');
                if (old.src) { script.src = old.src; } else { script.textContent = old.textContent; }
                old.replaceWith(script);
            });
            container.querySelectorAll('.modal').forEach(function (modal) { modal.classList.add('show'); });
            container.querySelectorAll('[data-bs-dismiss="modal"]').forEach(function (element) {
                element.addEventListener('click', function () { closeDialog(container); });
            });
            container.querySelectorAll('form').forEach(function (form) {
                form.addEventListener('submit', function (event) {
                    event.preventDefault();
                    fetch(form.getAttribute('action') || url, {
                        method: 'POST',
                        credentials: 'same-origin',
                        body: new FormData(form)
                    }).then(function (response) {
                        if (!response.ok) {
                            throw new Error(response.status + ' ' + response.statusText);
                        }
                        closeDialog(container);
                        if (onSaved) { onSaved(response); }
                    }).catch(function (error) { alert(error.message); });
                });
            });
            return container;
        });
    }

    // Shows the name of the file chosen in #FormFile in #fileName, whenever the form is in the page.
    function showFileName() {
        document.addEventListener('change', function (event) {
            if (event.target.id === 'FormFile') {
                document.getElementById('fileName').textContent = event.target.files.length ? event.target.files[0].name : '';
            }
        });
    }

    // Saves a dialog's record through the API (create when #Id is empty, else update), closes the
    // dialog and tells the page with a 'masterData.saved' event.
    function saveDialog(form, url, record) {
        var id = form.querySelector('#Id').value;
        var isNew = !id || id === defaultGuid;
        return api(isNew ? url : url + '/' + id, isNew ? 'POST' : 'PUT', record).then(function () {
            closeDialog(form.closest('.md-dialog'));
            document.dispatchEvent(new Event('masterData.saved'));
        }).catch(function (error) { alert(error.message); });
    }

    return { showFileName: showFileName, saveDialog: saveDialog, api: api, query: query, fillTable: fillTable, button: button, openDialog: openDialog, closeDialog: closeDialog };
})();
